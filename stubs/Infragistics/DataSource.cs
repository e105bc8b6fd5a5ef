// Stand-in for the Infragistics data source (UltraDataSource): one band of keyed columns and a list of
// rows holding a value per column key. Grids bound to it follow its changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, ISupportInitialize
    {
        public UltraDataSource(IContainer container)
        {
            container.Add(this);
            Rows = new UltraDataRowsCollection(this);
        }

        public UltraDataBand Band { get; } = new UltraDataBand();
        public UltraDataRowsCollection Rows { get; }

        internal event Action Changed;

        internal void OnChanged()
        {
            Changed?.Invoke();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraDataBand
    {
        public string Key { get; set; } = "Band 0";
        public UltraDataColumnsCollection Columns { get; } = new UltraDataColumnsCollection();
    }

    public class UltraDataColumn
    {
        public UltraDataColumn(string key)
        {
            Key = key;
        }

        internal string Key { get; }
    }

    public class UltraDataColumnsCollection
    {
        internal readonly List<UltraDataColumn> List = new List<UltraDataColumn>();

        public void AddRange(object[] columns)
        {
            List.AddRange(columns.Cast<UltraDataColumn>());
        }

        internal bool Contains(string key)
        {
            return List.Any(c => c.Key == key);
        }
    }

    public class UltraDataRowsCollection
    {
        private readonly UltraDataSource source;
        internal readonly List<UltraDataRow> List = new List<UltraDataRow>();

        internal UltraDataRowsCollection(UltraDataSource source)
        {
            this.source = source;
        }

        public UltraDataRow this[int index] => List[index];

        public void Clear()
        {
            List.Clear();
            source.OnChanged();
        }

        public void SetCount(int count)
        {
            while (List.Count < count)
                List.Add(new UltraDataRow(source));
            if (List.Count > count)
                List.RemoveRange(count, List.Count - count);
            source.OnChanged();
        }

        /// <summary>
        /// Internal and returning nothing here; the real collection's Add is public and returns the
        /// new row.
        /// </summary>
        internal void Add()
        {
            SetCount(List.Count + 1);
        }
    }

    public class UltraDataRow
    {
        private readonly UltraDataSource source;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal UltraDataRow(UltraDataSource source)
        {
            this.source = source;
        }

        // Unset values read as null; a key that is not a column of the band throws.
        public object this[string key]
        {
            get
            {
                object value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                if (!source.Band.Columns.Contains(key))
                    throw new ArgumentException("Key not found: " + key, nameof(key));
                values[key] = value;
                source.OnChanged();
            }
        }
    }
}
