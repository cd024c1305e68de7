using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Base of the xml data classes. LoadData reads Resources/Xml/&lt;class name&gt;: under the root, one
/// element per Dictionary&lt;int, row&gt; property of the class, named after the property, holding one
/// element a row whose attributes are the row class's field names. A row's first attribute is its
/// key. Each property gets a new dictionary.
/// </summary>
public abstract class BaseXml<T> : IReloadable where T : BaseXml<T>, new()
{
    private static T instance;

    public static T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public void LoadData()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Xml/" + typeof(T).Name).text);
        foreach (XmlNode tableNode in doc.DocumentElement.ChildNodes)
        {
            XmlElement table = tableNode as XmlElement;
            if (table == null)
            {
                continue;
            }
            PropertyInfo property = typeof(T).GetProperty(table.Name);
            Type rowType = property.PropertyType.GetGenericArguments()[1];
            IDictionary dic = (IDictionary)Activator.CreateInstance(property.PropertyType);
            foreach (XmlNode rowNode in table.ChildNodes)
            {
                XmlElement element = rowNode as XmlElement;
                if (element == null)
                {
                    continue;
                }
                object row = Activator.CreateInstance(rowType);
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    FieldInfo field = rowType.GetField(attribute.Name);
                    field.SetValue(row, Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
                }
                dic.Add(int.Parse(element.Attributes[0].Value), row);
            }
            property.SetValue(this, dic);
        }
    }
}
