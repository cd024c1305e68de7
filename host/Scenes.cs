// The host's part of loading a scene: the scenes are missing assets, so this table names the root objects of each
// scene and the scripts each root holds, in the order they wake. Nothing more is written for a scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static class Scenes
    {
        public const string Boot = "Boot";
        public const string Chapter = "Chapter";
        public const string Xml = "Xml";

        /// <summary>Roots and their scripts per scene. Managers that the later scenes still use and that don't keep
        /// themselves across loads sit on a root with DontDestroy, as the game's DontDestroy script is meant for.
        /// A scene name that is none of these is a chapter (the chapter names are level data of LevelManger).</summary>
        public static readonly Dictionary<string, (string Name, string Data, Type[] Scripts)[]> Table = new Dictionary<string, (string Name, string Data, Type[] Scripts)[]>
        {
            [Boot] = new[]
            {
                Root("InitSet", typeof(InitSet), typeof(DontDestroy)),
                // The charge id of each pack and of the hero that the game sells, and the daily caps of its rewarded videos.
                Root("DataManager", """
                    {
                      "DataManager": {
                        "PayConfigItems": [
                          { "itemType": "JinBi20000", "chargId": 1, "price": 20, "numGet": 20000 },
                          { "itemType": "JinBi65000", "chargId": 2, "price": 65, "numGet": 65000 },
                          { "itemType": "JinBi150000", "chargId": 3, "price": 150, "numGet": 150000 },
                          { "itemType": "ZuanShi165", "chargId": 4, "price": 15, "numGet": 165 },
                          { "itemType": "ZuanShi715", "chargId": 5, "price": 65, "numGet": 715 },
                          { "itemType": "Zuanshi1500", "chargId": 6, "price": 128, "numGet": 1500 },
                          { "itemType": "LYX", "chargId": 7, "price": 30, "numGet": 1 }
                        ],
                        "appointVideoCntConfig": 3,
                        "doubleAwardVideoShowCntConfig": 3,
                        "ShopVideoShowCntConfig": 5,
                        "ReviveVideoShowCntConfig": 3,
                        "JinBiTanChuangVideoShowCntConfig": 3,
                        "ZuanShiTanChuangVideoShowCntConfig": 3
                      }
                    }
                    """, typeof(DataManager), typeof(DontDestroy)),
                Root("EventSystem", typeof(EventSystem), typeof(DontDestroy)),
                Root("UIStart", typeof(UIStart)),
                Root("SoundManager", typeof(SoundManager)),
                // Stamina: 20 points, one back every five minutes.
                Root("EnargyManager", """{ "EnargyManager": { "MAX_NUM": 20, "REVECT_TIME": 300 } }""", typeof(EnargyManager)),
                Root("LoadMain", typeof(LoadMain)),
            },
            ["UI"] = new[]
            {
                Root("ImageManager", typeof(ImageManager)),
                Root("StoryDialogMgr", typeof(StoryDialogMgr), typeof(DontDestroy)),
                Root("UIDepth", typeof(UIDepth), typeof(DontDestroy)),
                Root("PromotionManager", typeof(PromotionManager), typeof(DontDestroy)),
                Root("SelectManager", typeof(SelectManager)),
                Root("SelectGroundCamera", typeof(SelectGroundCamera), typeof(DontDestroy)),
                Root("GameManager", typeof(GameManager)),
            },
            ["Data"] = new[]
            {
                Root("LevelManger", Levels(), typeof(LevelManger), typeof(DontDestroy)),
                // The one hero (DataManager saves one) is the prefab Prefab/Role0.
                Root("PlayerManager", """{ "PlayerManager": { "rolePrefabs": [ "Resources/Prefab/Role0" ] } }""", typeof(PlayerManager)),
            },
            ["Clear"] = new (string Name, string Data, Type[] Scripts)[0],
            // The XML item test scene: GameStart loads the rows and registers the items, One shows a tile for each.
            [Xml] = new[]
            {
                Root("EventSystem", typeof(EventSystem)),
                Root("GameStart", typeof(GameStart)),
                Root("One", typeof(One)),
            },
            // Every chapter's level: SceneManager shows the building of the chosen level (one a chapter), puts the
            // hero at the birth point between the doors and starts the intro, which switches the camera rig on.
            [Chapter] = new[]
            {
                Root("Main Camera", typeof(Camera)),
                Root("SceneManager", ChapterLevels(), typeof(SceneManager)),
                Root("EnemyCreat", typeof(EnemyCreat)),
            },
        };

        /// <summary>The chapters that the save holds (chapter0Stars to chapter19Stars).</summary>
        public const int Chapters = 20;

        /// <summary>The level of each chapter, in the chapter scene (Chapter0...): kill ten enemies, recommended power
        /// up a fifth a chapter and doubled and tripled on the harder difficulties; the stars are for the kills, for
        /// no death and for a combo of ten.</summary>
        private static string Levels()
        {
            string[] levels = new string[Chapters];
            string[] stars = new string[Chapters];
            for (int i = 0; i < Chapters; i++)
            {
                int power = (int)Math.Round(1300 * (1 + 0.2 * i));
                levels[i] = "{ \"chapterName\": \"Chapter" + i + "\", \"RecommendPower\": [" + power + ", " + power * 2 + ", " + power * 3 + "], "
                    + "\"levelGoals\": [ { \"chapterGoalType\": \"EnemyKillCnt\", \"enemyKillCnt\": 10 } ] }";
                stars[i] = "{ \"levelGoals\": [ { \"chapterGoalType\": \"EnemyKillCnt\", \"enemyKillCnt\": 10 }, { \"chapterGoalType\": \"NoDead\" }, "
                    + "{ \"chapterGoalType\": \"Combo\", \"comboCount\": 10 } ] }";
            }
            return "{ \"LevelManger\": { \"levelInfors\": [ " + string.Join(", ", levels) + " ], \"levelStarsInfors\": [ " + string.Join(", ", stars) + " ] } }";
        }

        private static string ChapterLevels()
        {
            string[] buildings = new string[Chapters];
            for (int i = 0; i < Chapters; i++)
            {
                buildings[i] = "{ \"levelId\": " + i + ", \"building\": \"Building" + i + "\", \"BitthPoint\": \"BirthPoint\", \"cinemaMgr\": \"CinemaMgr\", \"DoorTFs\": [\"Door0\", \"Door1\"] }";
            }
            return """
                {
                  "SceneManager": { "sceneBuildings": [ BUILDINGS ] },
                  "children": {
                    "BirthPoint": { "position": { "x": 0, "y": 1, "z": 5 } },
                    "Door0": { "position": { "x": 0, "y": 0, "z": -20 } },
                    "Door1": { "position": { "x": 0, "y": 0, "z": 30 } },
                    "CinemaMgr": {
                      "active": false,
                      "CinemaMgr": { "cutscene": "CinemaMgr/cutscene" },
                      "CinemaGameStart": { "cameraManager": "CameraManager" },
                      "children": { "cutscene": { "Cutscene": { "Duration": 2 } } }
                    },
                    "CameraManager": {
                      "active": false,
                      "CameraManager": { "originDistance": 10, "originHeight": 2, "originWidth": 1 }
                    }
                  }
                }
                """.Replace("BUILDINGS", string.Join(", ", buildings));
        }

        /// <summary>Printed when a scene has been built.</summary>
        public static Action<string> Loaded;

        private static (string Name, string Data, Type[] Scripts) Root(string name, params Type[] scripts)
        {
            return (name, null, scripts);
        }

        /// <summary>A root with the values that the scene holds for its scripts and children (a node of the engine
        /// stand-in's AssetData: script name to field values, "children" by path, "active", "position").</summary>
        private static (string Name, string Data, Type[] Scripts) Root(string name, string data, params Type[] scripts)
        {
            return (name, data, scripts);
        }

        /// <summary>Gives the engine the scenes by name and builds the first one (the boot scene unless named).</summary>
        public static void Start(string first = Boot)
        {
            Engine.SceneBuilder = name => name == Boot ? null : (Action)(() => Build(name));
            Build(first);
        }

        public static void Build(string name)
        {
            (string Name, string Data, Type[] Scripts)[] roots;
            if (!Table.TryGetValue(name, out roots))
            {
                roots = Table[Chapter];
            }
            List<GameObject> built = new List<GameObject>();
            foreach ((string Name, string Data, Type[] Scripts) root in roots)
            {
                GameObject go = Engine.CreateSceneObject(root.Name, root.Data, root.Scripts);
                if (Array.IndexOf(root.Scripts, typeof(Camera)) >= 0)
                {
                    go.tag = "MainCamera";
                }
                built.Add(go);
            }
            foreach (GameObject go in built)
            {
                go.SetActive(true);
            }
            if (Loaded != null)
            {
                Loaded(name);
            }
        }
    }
}
