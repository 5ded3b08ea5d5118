/*
 * Defines a plain settings record with a label and four integers, and a typed collection of such
 * records built on CollectionBase. The record's setters store values as given, with no check that
 * IValue lies between IMin and IMax. The collection passes each typed call to the base List and
 * adds generic enumeration, so foreach yields EESettings directly.
 */
using System;
using System.Collections.Generic;

namespace Garderio.Workbench.Printer
{
    public class EESettings
    {
        #region Private Variables
        private string _strLabel;
        private int _iValue;
        private int _iMin;
        private int _iMax;
        private int _iLevel;
        #endregion

        #region Public Variables
        public string StrLabel
        {
            get { return _strLabel; }
            set { _strLabel = value; }
        }

        public int IValue
        {
            get { return _iValue; }
            set { _iValue = value; }
        }

        public int IMin
        {
            get { return _iMin; }
            set { _iMin = value; }
        }

        public int IMax
        {
            get { return _iMax; }
            set { _iMax = value; }
        }

        public int ILevel
        {
            get { return _iLevel; }
            set { _iLevel = value; }
        }
        #endregion
    }

    public class EECollection : System.Collections.CollectionBase, IEnumerable<EESettings>
    {
        public int Add(EESettings eeSettings)
        {
            // Returns the zero-based index at which the item was appended.
            return (List.Add(eeSettings));
        }

        public void Remove(EESettings eeSettings)
        {
            List.Remove(eeSettings);
        }

        public EESettings this[int index]
        {
            get
            {
                return (EESettings)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public bool Contains(EESettings eeSettings)
        {
            return List.Contains(eeSettings);
        }

        public void Insert(int index, EESettings eeSettings)
        {
            List.Insert(index, eeSettings);
        }

        public bool Exists(int index)
        {
            // This is only a range check, so callers can test an index before using the indexer.
            // With 3 items, indexes 0 to 2 give true, and 3 or -1 give false.
            return (index >= 0 && index < List.Count);
        }

        /// <summary>
        /// new hides the non-generic CollectionBase enumerator, and the items are yielded straight
        /// from InnerList.
        /// </summary>
        public new IEnumerator<EESettings> GetEnumerator()
        {
            foreach (EESettings data in this.InnerList)
            {
                yield return data;
            }
        }

        public int IndexOf(EESettings eeSettings)
        {
            return List.IndexOf(eeSettings);
        }

        public void CopyTo(EESettings[] array, int index)
        {
            List.CopyTo(array, index);
        }
    }
}
