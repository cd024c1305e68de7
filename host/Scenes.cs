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

        /// <summary>Roots and their scripts per scene. Managers that the later scenes still use and that don't keep
        /// themselves across loads sit on a root with DontDestroy, as the game's DontDestroy script is meant for.
        /// A scene name that is none of these is a chapter (the chapter names are level data of LevelManger).</summary>
        public static readonly Dictionary<string, KeyValuePair<string, Type[]>[]> Table = new Dictionary<string, KeyValuePair<string, Type[]>[]>
        {
            [Boot] = new[]
            {
                Root("InitSet", typeof(InitSet), typeof(DontDestroy)),
                Root("DataManager", typeof(DataManager), typeof(DontDestroy)),
                Root("EventSystem", typeof(EventSystem), typeof(DontDestroy)),
                Root("UIStart", typeof(UIStart)),
                Root("SoundManager", typeof(SoundManager)),
                Root("EnargyManager", typeof(EnargyManager)),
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
                Root("LevelManger", typeof(LevelManger), typeof(DontDestroy)),
                Root("PlayerManager", typeof(PlayerManager)),
            },
            ["Clear"] = new KeyValuePair<string, Type[]>[0],
            [Chapter] = new[]
            {
                Root("Main Camera", typeof(Camera)),
                Root("SceneManager", typeof(SceneManager)),
                Root("EnemyCreat", typeof(EnemyCreat)),
            },
        };

        /// <summary>Printed when a scene has been built.</summary>
        public static Action<string> Loaded;

        private static KeyValuePair<string, Type[]> Root(string name, params Type[] scripts)
        {
            return new KeyValuePair<string, Type[]>(name, scripts);
        }

        /// <summary>Gives the engine the scenes by name and builds the first one.</summary>
        public static void Start()
        {
            Engine.SceneBuilder = name => name == Boot ? null : (Action)(() => Build(name));
            Build(Boot);
        }

        public static void Build(string name)
        {
            KeyValuePair<string, Type[]>[] roots;
            if (!Table.TryGetValue(name, out roots))
            {
                roots = Table[Chapter];
            }
            List<GameObject> built = new List<GameObject>();
            foreach (KeyValuePair<string, Type[]> root in roots)
            {
                GameObject go = Engine.CreateSceneObject(root.Key, root.Value);
                if (Array.IndexOf(root.Value, typeof(Camera)) >= 0)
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
