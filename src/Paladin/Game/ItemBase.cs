/*
 * Base for all item types: it stores the raw row, shared display fields and an image, and orders
 * items by Item_ID. Subclasses set columnCheck in their constructors and override setdata to pick
 * columns out of the row. The image is loaded by a coroutine from either a network address or a
 * Resources path.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemBase : IComparable<ItemBase>
    {
        /// <summary>
        /// The row given to setdata is kept by reference, not copied.
        /// </summary>
        public string[] _data;
        public int columnCheck; // one row has how much column info

        public string Item_ID;
        public string Item_Name;
        public Texture2D Item_Texture;
        public string Item_Texture_Url;
        public string[] Item_Attributes;
        public string[] Item_Requires;
        
        public virtual void setdata(string[] data)
        {
            _data=data;
            Paladin.Util.Utility.tracedata(_data);
        }
        public virtual string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public IEnumerator setItemTexture (string url)
        {
            Item_Texture_Url = url;
            if (Debug.isDebugBuild) Debug.Log ("setItemTexture() url:" + Item_Texture_Url);
            if (Item_Texture_Url != null)
            {
                // A first colon after position 0 marks a network address: a value starting with
                // "http:" gives index 4 and is downloaded, while "icons/sword" gives -1 and is
                // loaded from Resources.
                if (Item_Texture_Url.IndexOf (':') > 0)
                {
                    WWW www = new WWW (Item_Texture_Url);
                    yield return www;
                    Item_Texture = www.texture;
                }else
                {
                    Item_Texture = (Texture2D)Resources.Load (Item_Texture_Url, typeof(Texture2D));
                    yield return Item_Texture;
                }
            }
            if (Debug.isDebugBuild) Debug.Log ("setItemTexture():" + Item_Texture);
        }
        public Texture2D getItemTexture ()
        {
            return Item_Texture;
        }

        public virtual void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemBase other)
        {
            return this.Item_ID.CompareTo (other.Item_ID);
        }
    }
}
