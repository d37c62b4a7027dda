/*
 * Generic core for the argument collections handed to scripts. It wraps an ArgumentCollection and
 * returns each entry as a new TClass instance typed as TInterface. Lookups accept either a 1-based
 * position or a name. GetOrCreate and Add write new Argument objects into the shared DataItems,
 * and the remove calls pass straight through. Wrappers are created on every access, so nothing is
 * cached between calls.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class exposing arguments to VBS automation code.
    /// </summary>
    [ComVisible(true)]
    public class VbsArgumentCollectionCore<TInterface, TClass>
    {
        /// <summary>
        /// Shared with whoever supplied it, so edits made here change that collection directly.
        /// </summary>
        public ArgumentCollection _arguments;

        public VbsArgumentCollectionCore(ArgumentCollection arguments)
        {
            _arguments = arguments;
        }

        public IEnumerator GetEnumerator()
        {
            // Builds a full snapshot list before enumerating, so entries added or removed during a
            // For Each loop do not affect the current pass. A null collection or item map yields
            // an empty enumeration.
            List<TInterface> result = new List<TInterface>();
            if (_arguments != null)
            {
                if (_arguments.DataItems != null)
                {
                    foreach (var item in _arguments.DataItems)
                    {
                        TInterface newItem = CreateItemWrapper(item.Key, item.Value);
                        result.Add(newItem);
                    }
                }
            }

            return result.GetEnumerator();
        }

        public int Count()
        {
            if (_arguments != null)
            {
                if (_arguments.DataItems != null)
                {
                    return _arguments.DataItems.Count();
                }
            }

            return 0;
        }

        public bool Exists(string name)
        {
            return (_arguments != null && _arguments.ContainsKey(name));
        }

        public TInterface this[object nameOrIndex]
        {
            get { return InternalItem(nameOrIndex); }
        }

        private TInterface InternalItem(object nameOrIndex)
        {
            if (nameOrIndex != null)
            {
                if (_arguments != null)
                {
                    if (_arguments.DataItems != null)
                    {
                        // Numeric input, including numeric strings such as "2", is always treated
                        // as a position, so an argument whose name looks like a number cannot be
                        // reached by name.
                        if (Microsoft.VisualBasic.Information.IsNumeric(nameOrIndex))
                        {
                            //Index starts with 1
                            int index = Microsoft.VisualBasic.Conversion.CTypeDynamic<int>(nameOrIndex);
                            // Example: with three items, 1 maps to ElementAt(0) and 3 to
                            // ElementAt(2); 0 or 4 skips to the exception below, as does a slot
                            // holding a null Argument.
                            if (index > 0 && index <= _arguments.DataItems.Count)
                            {
                                var argumentItem = _arguments.DataItems.ElementAt(index - 1);
                                if (argumentItem.Value != null)
                                {
                                    return CreateItemWrapper(argumentItem.Key, argumentItem.Value);
                                }
                            }
                        }
                        else
                        {
                            string argumentName = nameOrIndex.ToString();
                            if (_arguments.ContainsKey(argumentName))
                            {
                                Argument argValue = _arguments[argumentName];
                                return CreateItemWrapper(argumentName, argValue);
                            }
                        }
                    }
                }
            }

            // Reached for a null key, a missing collection or item map, an out-of-range index, a
            // null slot or an unknown name.
            throw new Exception(string.Format("Error while accessing attribute Arguments(\"{0}\") through argument collection. The requested item does not exist.", nameOrIndex));
        }

        public TInterface GetOrCreate(string name, int type, object defValue)
        {
            // An existing argument is returned as it is, and type and defValue are ignored in that
            // case.
            if (_arguments.ContainsKey(name))
            {
                Argument arg = _arguments[name];
                return CreateItemWrapper(name, arg);
            }
            else
            {
                // The integer type is cast directly to DataType, so its meaning follows that
                // enum's values.
                Argument newArg = new Argument((DataType)type, defValue) { Name = name };
                if (_arguments.DataItems == null)
                {
                    // Allocates the item map when the collection has never held entries, so the
                    // Add below has a target.
                    _arguments.EnsureAllocated();
                }
                _arguments.DataItems.Add(name, newArg);
                return CreateItemWrapper(name, newArg);
            }
        }

        public TInterface Add(string name, object value, int type, string description)
        {
            // For an existing name, the old value is kept but its type and description are
            // overwritten; value is used only when the entry is created.
            dynamic newArg = GetOrCreate(name, type, value);
            _arguments.DataItems[name].Description = description;
            _arguments.DataItems[name].Type = (DataType)type;
            // The description is also set on the returned wrapper, through a late-bound call
            // because newArg is dynamic.
            newArg.Description = description;
            return newArg;
        }

        public void RemoveAll()
        {
            _arguments.RemoveAll();
        }

        public void Remove(string key)
        {
            _arguments.Remove(key);
        }

        protected static TInterface CreateItemWrapper(string name, Argument value)
        {
            // TClass must offer a public constructor taking a string and an Argument and must be
            // assignable to TInterface; otherwise Activator or the cast throws at run time.
            return (TInterface)Activator.CreateInstance(typeof(TClass), new object[] { name, value });
        }

    }
}
