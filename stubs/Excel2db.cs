// Stand-in for excel2db's reader (excel2db_read.excel2db), which loads the game's data tables: a
// table is a tab-separated text asset under Resources/package_data_prototype, its first row the
// names of the bean's fields, one bean a row, each value converted to its field's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace excel2db_read.excel2db
{
    public abstract class NdbDataManager<T>
    {
        List<T> beanList = new List<T>();

        public abstract void InitHashData();
        public abstract string GetNdbName();
        public abstract Type GetBeanType();

        public void Init()
        {
            beanList = new List<T>();
            TextAsset table = Resources.Load("package_data_prototype/" + GetNdbName()) as TextAsset;
            if (table == null)
            {
                Debug.LogError("Table not found: " + GetNdbName());
                return;
            }
            string[] lines = table.text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split('\t');
            Type type = GetBeanType();
            for (int row = 1; row < lines.Length; row++)
            {
                if (lines[row].Trim().Length == 0) continue;
                string[] cells = lines[row].Split('\t');
                object bean = Activator.CreateInstance(type);
                for (int col = 0; col < header.Length && col < cells.Length; col++)
                {
                    FieldInfo field = type.GetField(header[col].Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field != null)
                        field.SetValue(bean, Convert.ChangeType(cells[col].Trim(), field.FieldType, CultureInfo.InvariantCulture));
                }
                beanList.Add((T)bean);
            }
        }

        public List<T> GetBeanList() { return beanList; }
    }
}
