/*
 * Scene entry component. On Start it runs the XML loading singleton, then builds twelve TestGood
 * items with ids 10001 to 10012 and registers each one with the GoodManager singleton.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Singleton<LoadXml>.mInstance.LoadAllXml();
        Load();
    }

    void Load()
    {
        // Each constructor looks up its id in TestXml's dictionary, and that indexer throws if the
        // id is absent, so the XML loading in Start has to run before Load.
        TestGood good0 = new TestGood(10001);
        good0.Register();
        TestGood good1 = new TestGood(10002);
        good1.Register();
        TestGood good2 = new TestGood(10003);
        good2.Register();
        TestGood good3 = new TestGood(10004);
        good3.Register();

        TestGood good4 = new TestGood(10005);
        good4.Register();
        TestGood good5 = new TestGood(10006);
        good5.Register();
        TestGood good6 = new TestGood(10007);
        good6.Register();
        TestGood good7 = new TestGood(10008);
        good7.Register();

        TestGood good8 = new TestGood(10009);
        good8.Register();
        TestGood good9 = new TestGood(10010);
        good9.Register();
        TestGood good10 = new TestGood(10011);
        good10.Register();
        TestGood good11 = new TestGood(10012);
        good11.Register();
    }
}
