/*
 * Wraps a list of data link strings for scripts, giving a count, 1-based item access and a plain
 * array copy. All of these work over the caller's list, not a copy of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class exposing data links to VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsDataLinksCollection : IVbsDataLinksCollection
    {
        protected List<string> _items;

        public VbsDataLinksCollection(List<string> items)
        {
            _items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public int Count
        {
            get
            {
                // A null list counts as empty.
                if (_items != null)
                {
                    return _items.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Positions run from 1 to Count. With two links, 1 returns _items[0] and 2 returns
        /// _items[1]; 0, 3 or a null list throw.
        /// </summary>
        public string Item(int index)
        {
            if (_items != null)
            {
                //Index starts with 1
                if (index > 0 && index <= _items.Count)
                    return _items[index - 1];
            }

            throw new Exception("Error while accessing attribute item. ");
        }

        /// <summary>
        /// Convinient method for NET user
        /// </summary>
        public string[] GetAsArray()
        {
            // Returns a new array, so changes to it leave the list unchanged; returns null when
            // there is no list.
            return _items?.ToArray();
        }
    }
}
