using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's xml tables, read once from Resources/Config/&lt;row class&gt;.xml. Each file holds one
/// element a row, whose attributes are the row class's field names. The tables are indexed
/// [id][level] (equipConfigData [id][stars][level], levelProduceConfigData [id - 10000][level]);
/// an index with no row holds null.
/// </summary>
public class ConfigData
{
    private static ConfigData instance;

    /// <summary>
    /// [hero][level]
    /// </summary>
    public List<List<Hero_Data>> roleConfigData;
    /// <summary>
    /// [pet][level]
    /// </summary>
    public List<List<Pet_Data>> petConfigData;
    /// <summary>
    /// [hallow][level]; Count is the number of hallows.
    /// </summary>
    public List<List<HallowData>> hallowConfigData;
    /// <summary>
    /// [hero * 3 + weapon][stage][level]; the stage is the row's stars.
    /// </summary>
    public List<List<List<Equip_Data>>> equipConfigData;
    /// <summary>
    /// [skill id][level]. Ids are 1000 + hero * 6 + i and 10000 + pet * 3 + i, so Count is one past
    /// the highest id and the ids between hold null.
    /// </summary>
    public List<List<SkillDamdge>> skillDamageConfigData;
    /// <summary>
    /// [hero * 3 + skill][level]
    /// </summary>
    public List<List<SkillLevelUp_Data>> skillUpConfigData;
    /// <summary>
    /// [(int)EnemyType][level]
    /// </summary>
    public List<List<Monster_Data>> enemyConfigdata;
    /// <summary>
    /// [chapter][difficulty]: a row's id is 10000 + chapter and its level is the difficulty.
    /// </summary>
    public List<List<StageProduce_Data>> levelProduceConfigData;
    /// <summary>
    /// Gift rows by id.
    /// </summary>
    public Dictionary<int, GiftData> giftConfigData;

    /// <summary>
    /// Loads every table on the first call.
    /// </summary>
    public static ConfigData Instance()
    {
        if (instance == null)
        {
            instance = new ConfigData();
            instance.Load();
        }
        return instance;
    }

    private void Load()
    {
        roleConfigData = Table<Hero_Data>(row => row.id, row => row.level);
        petConfigData = Table<Pet_Data>(row => row.id, row => row.level);
        hallowConfigData = Table<HallowData>(row => row.id, row => row.level);
        skillDamageConfigData = Table<SkillDamdge>(row => row.id, row => row.level);
        skillUpConfigData = Table<SkillLevelUp_Data>(row => row.id, row => row.level);
        enemyConfigdata = Table<Monster_Data>(row => row.id, row => row.level);
        levelProduceConfigData = Table<StageProduce_Data>(row => row.id - 10000, row => row.level);

        equipConfigData = new List<List<List<Equip_Data>>>();
        foreach (Equip_Data row in Rows<Equip_Data>())
        {
            Put(At(At(equipConfigData, row.id), row.stars), row.level, row);
        }

        giftConfigData = new Dictionary<int, GiftData>();
        foreach (GiftData row in Rows<GiftData>())
        {
            giftConfigData.Add(row.id, row);
        }
    }

    private static List<List<T>> Table<T>(Func<T, int> first, Func<T, int> second) where T : class, new()
    {
        List<List<T>> table = new List<List<T>>();
        foreach (T row in Rows<T>())
        {
            Put(At(table, first(row)), second(row), row);
        }
        return table;
    }

    /// <summary>
    /// Reads the rows of Resources/Config/&lt;T's name&gt;, filling each public field named by an
    /// attribute.
    /// </summary>
    private static List<T> Rows<T>() where T : new()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Config/" + typeof(T).Name).text);
        List<T> rows = new List<T>();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }
            T row = new T();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                FieldInfo field = typeof(T).GetField(attribute.Name);
                field.SetValue(row, Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// The list at index, created when missing.
    /// </summary>
    private static T At<T>(List<T> list, int index) where T : class, new()
    {
        if (list.Count <= index || list[index] == null)
        {
            Put(list, index, new T());
        }
        return list[index];
    }

    /// <summary>
    /// Sets list[index], padding the list with null up to it.
    /// </summary>
    private static void Put<T>(List<T> list, int index, T item) where T : class
    {
        while (list.Count <= index)
        {
            list.Add(null);
        }
        list[index] = item;
    }
}
