// Replacement for the TTUI page framework (TinyTeam.UI): only TTUIPage and its three enums.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType
    {
        PopUp
    }

    public enum UIMode
    {
        HideOther
    }

    public enum UICollider
    {
        None
    }

    /// <summary>
    /// A page shown by type: its layout is the prefab at uiPath in Resources, made on the first show and reused
    /// until a scene load destroys it.
    /// </summary>
    public class TTUIPage
    {
        static readonly Dictionary<Type, TTUIPage> pages = new Dictionary<Type, TTUIPage>();
        public string uiPath;
        public GameObject gameObject;
        readonly UIMode mode;

        public TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Called once for each object made from the layout.
        /// </summary>
        public virtual void Awake(GameObject go)
        {
        }

        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            if (!pages.TryGetValue(typeof(T), out TTUIPage page))
            {
                pages[typeof(T)] = page = new T();
            }
            if (page.gameObject == null || page.gameObject.destroyed)
            {
                page.gameObject = GameObject.Instantiate(Resources.Load<GameObject>(page.uiPath), new Vector3(), Quaternion.identity);
                page.Awake(page.gameObject);
            }
            foreach (TTUIPage other in pages.Values)
            {
                if (other != page && other.gameObject != null && page.mode == UIMode.HideOther)
                {
                    other.gameObject.SetActive(false);
                }
            }
            page.gameObject.SetActive(true);
        }
    }
}
