/*
 * Keeps a list of items capped at max_count. Subclasses build each item from a string row through
 * generateObject. addItem appends rows in order until the cap is reached and can sort the list
 * afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Paladin.Game
{
    public class TPackBase<T> where T : ItemBase
    {
        public List<T> _packs;

        public int max_count ;

        public TPackBase(int item_num)
        {
            this.max_count=item_num;
            this._packs = new List<T> ();
        }
        // subclasses build their own item from one row.
        public virtual T generateObject(string[] data)
        {
            // The base returns null, so addItem on this class adds null entries.
            return null;
        }
        public virtual string getItemID (int index)
        {
            return _packs[index].Item_ID;
        }
        /// <summary>
        /// Rows added before the pack fills stay in the list. For example, with max_count 10, 8
        /// items held and 3 rows, two are added and the call returns false. Sorting uses the
        /// default comparer, so T must be comparable.
        /// </summary>
        public bool addItem(string[][] data, bool doSort)
        {
            for(int i=0;i<data.Length;i++)
            {
                if (this._packs.Count < this.max_count)
                {
                    this._packs.Add (generateObject (data[i]));
                    if (Debug.isDebugBuild) Debug.Log ("addItem Success! _packs.Count = " + this._packs.Count);
                } else
                {
                    if (Debug.isDebugBuild) Debug.Log ("addItem Fail! " + GetType().Name + " is Full");
                    if (doSort)
                    {
                        this._packs.Sort ();
                    }
                    return false;
                }
            }
            if (doSort)
            {
                this._packs.Sort ();
            }
            return true;
        }
    }
}
