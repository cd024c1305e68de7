/*
 * Loader singleton that holds item rows keyed by itemId. One enumerates its keys, and TestGood
 * reads rows by id.
 */
using System.Collections.Generic;

using UnityEngine;

public class TestXml : BaseXml<TestXml>
{
    private Dictionary<int, TestData> dicSwords = new Dictionary<int, TestData>();
    public Dictionary<int, TestData> mDicSwords {
        get {
            return dicSwords;
        }
        set {
            dicSwords = value;
        }
    }
}
