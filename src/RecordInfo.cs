/*
 * Maps integer prefab ids to scene-model asset paths through a lazily built singleton table, and
 * saves or restores a GameObject's placement and baked-lightmap settings. DoRecordConfig fills one
 * static dictionary the first time getInstance is called and answers lookups from it afterwards.
 * RecordInfo sits on a placed object and hands its own transform and prefabId to RecordUtil.
 * RecordUtil.Serialized captures pose, scale and each renderer's lightmap index and scale-offset
 * into a RecordData. Deserialize writes them back, pairing renderers with saved entries by their
 * position in the array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoRecordConfig
{
  /// <summary>
  /// Created by the first getInstance call; until then it stays null and mapConfig is empty.
  /// </summary>
  private static DoRecordConfig instance;

  /// <summary>
  /// Static, so the table is shared by every caller and lasts as long as the class is loaded;
  /// initConfig fills it once. Keys must be unique because Dictionary.Add throws ArgumentException
  /// on a repeated key, though values may repeat.
  /// </summary>
  private static Dictionary<int, string> mapConfig = new Dictionary<int, string>();

  public static DoRecordConfig getInstance()
  {
    // The first call builds the instance and populates the table, and later calls return the same
    // object without touching the dictionary again. Because initConfig runs only here, Add never
    // sees the same key twice across calls.
    if(instance == null) {
      instance = new DoRecordConfig();
      instance.initConfig();
    }
    return instance;
  }

  /// <summary>
  /// Ids are grouped by folder: 1000 to 1094 plus 1207 and 1208 under Scene_C1, 1095 to 1125 under
  /// Scene_Guang, 1126 to 1153 under Scene_ShaMo, 1154 to 1202 under Scene_YuZhou, and 1203 to 1206
  /// under BG. Insertion order has no effect on lookups.
  /// </summary>
  private void initConfig()
  {
			mapConfig.Add(1000,@"SceneModel/Scene_C1/ATM2_CJ_caodi");
			mapConfig.Add(1001,@"SceneModel/Scene_C1/ATM2_CJ_malu_bmx");
			mapConfig.Add(1002,@"SceneModel/Scene_C1/car01_a");
			mapConfig.Add(1003,@"SceneModel/Scene_C1/car01_a_po");
			mapConfig.Add(1004,@"SceneModel/Scene_C1/car01_b");
			mapConfig.Add(1005,@"SceneModel/Scene_C1/car01_b_po");
			mapConfig.Add(1006,@"SceneModel/Scene_C1/car02_a");
			mapConfig.Add(1007,@"SceneModel/Scene_C1/car02_a_po");
			mapConfig.Add(1008,@"SceneModel/Scene_C1/car02_b");
			mapConfig.Add(1009,@"SceneModel/Scene_C1/car02_b_po");
			mapConfig.Add(1010,@"SceneModel/Scene_C1/car03");
			mapConfig.Add(1011,@"SceneModel/Scene_C1/car03_po");
			mapConfig.Add(1012,@"SceneModel/Scene_C1/city_ye");
			mapConfig.Add(1013,@"SceneModel/Scene_C1/city_ye2");
			mapConfig.Add(1014,@"SceneModel/Scene_C1/close_building1");
			mapConfig.Add(1015,@"SceneModel/Scene_C1/close_building2");
			mapConfig.Add(1016,@"SceneModel/Scene_C1/close_building3");
			mapConfig.Add(1017,@"SceneModel/Scene_C1/close_building4");
			mapConfig.Add(1018,@"SceneModel/Scene_C1/close_building5");
			mapConfig.Add(1019,@"SceneModel/Scene_C1/DaBa");
			mapConfig.Add(1020,@"SceneModel/Scene_C1/DaoJu_DaoChe_1");
			// Paths are stored verbatim, including spaces and parenthesized suffixes such as
			// "(2)"; nothing here trims or normalizes them.
			mapConfig.Add(1021,@"SceneModel/Scene_C1/DaoJu_DaoChe_2 (2)");
			mapConfig.Add(1022,@"SceneModel/Scene_C1/DaoJu_GaoJia1");
			mapConfig.Add(1023,@"SceneModel/Scene_C1/DaoJu_GaoJia2");
			mapConfig.Add(1024,@"SceneModel/Scene_C1/DaoJu_Guan_1");
			mapConfig.Add(1025,@"SceneModel/Scene_C1/DaoJu_Guan_2");
			mapConfig.Add(1026,@"SceneModel/Scene_C1/DaoJu_JZX_h");
			mapConfig.Add(1027,@"SceneModel/Scene_C1/DaoJu_JZX_l");
			mapConfig.Add(1028,@"SceneModel/Scene_C1/diaoche1");
			mapConfig.Add(1029,@"SceneModel/Scene_C1/diaoche2");
			mapConfig.Add(1030,@"SceneModel/Scene_C1/fangwu_1");
			mapConfig.Add(1031,@"SceneModel/Scene_C1/fangwu_2");
			mapConfig.Add(1032,@"SceneModel/Scene_C1/fangwu_3");
			mapConfig.Add(1033,@"SceneModel/Scene_C1/fangwu_4");
			mapConfig.Add(1034,@"SceneModel/Scene_C1/fangwu_5");
			mapConfig.Add(1035,@"SceneModel/Scene_C1/fangwu_6");
			mapConfig.Add(1036,@"SceneModel/Scene_C1/fangwu_7");
			mapConfig.Add(1037,@"SceneModel/Scene_C1/far_building1");
			mapConfig.Add(1038,@"SceneModel/Scene_C1/far_building2");
			mapConfig.Add(1039,@"SceneModel/Scene_C1/far_building3");
			mapConfig.Add(1040,@"SceneModel/Scene_C1/far_building4");
			mapConfig.Add(1041,@"SceneModel/Scene_C1/far_building5");
			mapConfig.Add(1042,@"SceneModel/Scene_C1/ground2_1");
			mapConfig.Add(1043,@"SceneModel/Scene_C1/ground2_2");
			mapConfig.Add(1044,@"SceneModel/Scene_C1/ground3");
			mapConfig.Add(1045,@"SceneModel/Scene_C1/ground4");
			mapConfig.Add(1046,@"SceneModel/Scene_C1/guanggaopai01_a");
			mapConfig.Add(1047,@"SceneModel/Scene_C1/guanggaopai01_b");
			mapConfig.Add(1048,@"SceneModel/Scene_C1/guanggaopai01_c");
			mapConfig.Add(1049,@"SceneModel/Scene_C1/guanggaopai01_d");
			mapConfig.Add(1050,@"SceneModel/Scene_C1/guanggaopai01_e");
			mapConfig.Add(1051,@"SceneModel/Scene_C1/guanggaopai02_a");
			mapConfig.Add(1052,@"SceneModel/Scene_C1/guanggaopai02_a ye");
			mapConfig.Add(1053,@"SceneModel/Scene_C1/guanggaopai02_b");
			mapConfig.Add(1054,@"SceneModel/Scene_C1/guanggaopai02_b ye");
			mapConfig.Add(1055,@"SceneModel/Scene_C1/house12");
			mapConfig.Add(1056,@"SceneModel/Scene_C1/house14");
			mapConfig.Add(1057,@"SceneModel/Scene_C1/hutan");
			mapConfig.Add(1058,@"SceneModel/Scene_C1/Jizhuangxiang");
			mapConfig.Add(1059,@"SceneModel/Scene_C1/Jizhuangxiang2");
			mapConfig.Add(1060,@"SceneModel/Scene_C1/liewen1");
			mapConfig.Add(1061,@"SceneModel/Scene_C1/liewen1_d");
			mapConfig.Add(1062,@"SceneModel/Scene_C1/liewen2");
			mapConfig.Add(1063,@"SceneModel/Scene_C1/liewen2_d");
			mapConfig.Add(1064,@"SceneModel/Scene_C1/liewen3");
			mapConfig.Add(1065,@"SceneModel/Scene_C1/liewen3_d");
			mapConfig.Add(1066,@"SceneModel/Scene_C1/ludeng01");
			mapConfig.Add(1067,@"SceneModel/Scene_C1/ludeng02");
			mapConfig.Add(1068,@"SceneModel/Scene_C1/ludeng02_duan");
			mapConfig.Add(1069,@"SceneModel/Scene_C1/malu");
			mapConfig.Add(1070,@"SceneModel/Scene_C1/malu01");
			mapConfig.Add(1071,@"SceneModel/Scene_C1/malu01_bmx");
			mapConfig.Add(1072,@"SceneModel/Scene_C1/malu01_jiben");
			mapConfig.Add(1073,@"SceneModel/Scene_C1/mid_building1");
			mapConfig.Add(1074,@"SceneModel/Scene_C1/mid_building2");
			mapConfig.Add(1075,@"SceneModel/Scene_C1/mid_building3");
			mapConfig.Add(1076,@"SceneModel/Scene_C1/mid_building4");
			mapConfig.Add(1077,@"SceneModel/Scene_C1/mid_building5");
			mapConfig.Add(1078,@"SceneModel/Scene_C1/mid_building6");
			mapConfig.Add(1079,@"SceneModel/Scene_C1/mid_building7");
			mapConfig.Add(1080,@"SceneModel/Scene_C1/nitudi");
			mapConfig.Add(1081,@"SceneModel/Scene_C1/scn03_pyramid01 (1)");
			mapConfig.Add(1082,@"SceneModel/Scene_C1/secne_posui_1");
			mapConfig.Add(1083,@"SceneModel/Scene_C1/secne_posui_2");
			mapConfig.Add(1084,@"SceneModel/Scene_C1/secne_posui_3");
			mapConfig.Add(1085,@"SceneModel/Scene_C1/shu2");
			mapConfig.Add(1086,@"SceneModel/Scene_C1/shu3");
			mapConfig.Add(1087,@"SceneModel/Scene_C1/shu4");
			mapConfig.Add(1088,@"SceneModel/Scene_C1/shuinidi");
			mapConfig.Add(1089,@"SceneModel/Scene_C1/sm_cao_01");
			mapConfig.Add(1090,@"SceneModel/Scene_C1/sm_cao_02");
			mapConfig.Add(1091,@"SceneModel/Scene_C1/sm_gutou_01");
			mapConfig.Add(1092,@"SceneModel/Scene_C1/sm_gutou_02");
			mapConfig.Add(1093,@"SceneModel/Scene_C1/TieWang (1)");
			mapConfig.Add(1094,@"SceneModel/Scene_C1/松树1");
			// 1207 points at the same path as 1088. Different ids may share a path; only the keys
			// have to differ. These two ids are added after 1094 but still belong to the Scene_C1
			// group.
			mapConfig.Add(1207,@"SceneModel/Scene_C1/shuinidi");
			mapConfig.Add(1208,@"SceneModel/Scene_C1/ground2_3");
			mapConfig.Add(1095,@"SceneModel/Scene_Guang/boliban");
			mapConfig.Add(1096,@"SceneModel/Scene_Guang/chuangsuidao");
			mapConfig.Add(1097,@"SceneModel/Scene_Guang/feixingqi");
			mapConfig.Add(1098,@"SceneModel/Scene_Guang/feixingqi-danmian");
			mapConfig.Add(1099,@"SceneModel/Scene_Guang/fukongqiao");
			mapConfig.Add(1100,@"SceneModel/Scene_Guang/fukongtai");
			mapConfig.Add(1101,@"SceneModel/Scene_Guang/GuangGao_1");
			mapConfig.Add(1102,@"SceneModel/Scene_Guang/JianZhu_1");
			mapConfig.Add(1103,@"SceneModel/Scene_Guang/JianZhu_2");
			mapConfig.Add(1104,@"SceneModel/Scene_Guang/JianZhu_3");
			mapConfig.Add(1105,@"SceneModel/Scene_Guang/JianZhu_4");
			mapConfig.Add(1106,@"SceneModel/Scene_Guang/JianZhu_5");
			mapConfig.Add(1107,@"SceneModel/Scene_Guang/JianZhu_6");
			mapConfig.Add(1108,@"SceneModel/Scene_Guang/JianZhu_7");
			mapConfig.Add(1109,@"SceneModel/Scene_Guang/lianjieqiao");
			mapConfig.Add(1110,@"SceneModel/Scene_Guang/lumian 01");
			mapConfig.Add(1111,@"SceneModel/Scene_Guang/lumian 02");
			mapConfig.Add(1112,@"SceneModel/Scene_Guang/lumian 03");
			mapConfig.Add(1113,@"SceneModel/Scene_Guang/lumian 04");
			mapConfig.Add(1114,@"SceneModel/Scene_Guang/nenglianghuan");
			mapConfig.Add(1115,@"SceneModel/Scene_Guang/nenglianghuan_boss");
			mapConfig.Add(1116,@"SceneModel/Scene_Guang/nenglianghuan_effect");
			mapConfig.Add(1117,@"SceneModel/Scene_Guang/new_xiangzi");
			mapConfig.Add(1118,@"SceneModel/Scene_Guang/pingjietou");
			mapConfig.Add(1119,@"SceneModel/Scene_Guang/shuijingshi");
			mapConfig.Add(1120,@"SceneModel/Scene_Guang/zhuangshi 01");
			mapConfig.Add(1121,@"SceneModel/Scene_Guang/zhuangshi 02");
			mapConfig.Add(1122,@"SceneModel/Scene_Guang/zhuangshi-1");
			mapConfig.Add(1123,@"SceneModel/Scene_Guang/zhuangshi-2");
			mapConfig.Add(1124,@"SceneModel/Scene_Guang/zhuangshi-3");
			mapConfig.Add(1125,@"SceneModel/Scene_Guang/zhuangshi-4");
			mapConfig.Add(1126,@"SceneModel/Scene_ShaMo/Puosuixiangzi");
			mapConfig.Add(1127,@"SceneModel/Scene_ShaMo/sm_dimian");
			mapConfig.Add(1128,@"SceneModel/Scene_ShaMo/sm_dimian1");
			mapConfig.Add(1129,@"SceneModel/Scene_ShaMo/sm_ditai");
			mapConfig.Add(1130,@"SceneModel/Scene_ShaMo/sm_fengshiyan_01");
			mapConfig.Add(1131,@"SceneModel/Scene_ShaMo/sm_fengshiyan_02");
			mapConfig.Add(1132,@"SceneModel/Scene_ShaMo/sm_fengshiyan_03");
			mapConfig.Add(1133,@"SceneModel/Scene_ShaMo/sm_fengshiyan_04");
			mapConfig.Add(1134,@"SceneModel/Scene_ShaMo/sm_fengshiyan_05");
			mapConfig.Add(1135,@"SceneModel/Scene_ShaMo/sm_jingshita");
			mapConfig.Add(1136,@"SceneModel/Scene_ShaMo/sm_shadui_01");
			mapConfig.Add(1137,@"SceneModel/Scene_ShaMo/sm_shadui_02");
			mapConfig.Add(1138,@"SceneModel/Scene_ShaMo/sm_shaqiu_01");
			mapConfig.Add(1139,@"SceneModel/Scene_ShaMo/sm_shaqiu_02");
			mapConfig.Add(1140,@"SceneModel/Scene_ShaMo/sm_xiangzi");
			mapConfig.Add(1141,@"SceneModel/Scene_ShaMo/sm_yan_02");
			mapConfig.Add(1142,@"SceneModel/Scene_ShaMo/sm_yanshi_01");
			mapConfig.Add(1143,@"SceneModel/Scene_ShaMo/sm_yanshi_03");
			mapConfig.Add(1144,@"SceneModel/Scene_ShaMo/sm_yanshi_04");
			mapConfig.Add(1145,@"SceneModel/Scene_ShaMo/sm_yanshidui_01");
			mapConfig.Add(1146,@"SceneModel/Scene_ShaMo/sm_yanshidui_02");
			mapConfig.Add(1147,@"SceneModel/Scene_ShaMo/sm_yanshidui_03");
			mapConfig.Add(1148,@"SceneModel/Scene_ShaMo/sm_yanshidui_04");
			mapConfig.Add(1149,@"SceneModel/Scene_ShaMo/sm_yanshidui_05");
			mapConfig.Add(1150,@"SceneModel/Scene_ShaMo/sm_zhuzi_01");
			mapConfig.Add(1151,@"SceneModel/Scene_ShaMo/sm_zhuzi_01_shunhuai");
			mapConfig.Add(1152,@"SceneModel/Scene_ShaMo/sm_zhuzi_02");
			mapConfig.Add(1153,@"SceneModel/Scene_ShaMo/sm_zhuzi_02_shunhuai");
			mapConfig.Add(1154,@"SceneModel/Scene_YuZhou/fangding2");
			mapConfig.Add(1155,@"SceneModel/Scene_YuZhou/FC_DJ_1");
			mapConfig.Add(1156,@"SceneModel/Scene_YuZhou/FC_DJ_2");
			mapConfig.Add(1157,@"SceneModel/Scene_YuZhou/FC_DJ_3");
			mapConfig.Add(1158,@"SceneModel/Scene_YuZhou/feichuan");
			mapConfig.Add(1159,@"SceneModel/Scene_YuZhou/feichuan_CG");
			mapConfig.Add(1160,@"SceneModel/Scene_YuZhou/Feichuan_level");
			mapConfig.Add(1161,@"SceneModel/Scene_YuZhou/jianzhu_1_new");
			mapConfig.Add(1162,@"SceneModel/Scene_YuZhou/jianzhu_2_new");
			mapConfig.Add(1163,@"SceneModel/Scene_YuZhou/lianjieban");
			mapConfig.Add(1164,@"SceneModel/Scene_YuZhou/Lu_1_new");
			mapConfig.Add(1165,@"SceneModel/Scene_YuZhou/Lu_2_new");
			mapConfig.Add(1166,@"SceneModel/Scene_YuZhou/Probe");
			mapConfig.Add(1167,@"SceneModel/Scene_YuZhou/qiang_1_new");
			mapConfig.Add(1168,@"SceneModel/Scene_YuZhou/qiang_2_new");
			mapConfig.Add(1169,@"SceneModel/Scene_YuZhou/qiang_3_new");
			mapConfig.Add(1170,@"SceneModel/Scene_YuZhou/qiang_4_new");
			mapConfig.Add(1171,@"SceneModel/Scene_YuZhou/qiang_4_new 1");
			mapConfig.Add(1172,@"SceneModel/Scene_YuZhou/qiangban2");
			mapConfig.Add(1173,@"SceneModel/Scene_YuZhou/qiangban3");
			mapConfig.Add(1174,@"SceneModel/Scene_YuZhou/qiangbian1");
			mapConfig.Add(1175,@"SceneModel/Scene_YuZhou/qiangding");
			mapConfig.Add(1176,@"SceneModel/Scene_YuZhou/qiangzhu");
			mapConfig.Add(1177,@"SceneModel/Scene_YuZhou/SpaceShip_CG");
			mapConfig.Add(1178,@"SceneModel/Scene_YuZhou/zhangaiwu-chuifengji");
			mapConfig.Add(1179,@"SceneModel/Scene_YuZhou/zhuangshi1");
			mapConfig.Add(1180,@"SceneModel/Scene_YuZhou/zhuangshi2");
			mapConfig.Add(1181,@"SceneModel/Scene_YuZhou/zhuangshi3");
			mapConfig.Add(1182,@"SceneModel/Scene_YuZhou/zhuangshi4");
			mapConfig.Add(1183,@"SceneModel/Scene_YuZhou/zhuangshijianzhu 1 (2)");
			mapConfig.Add(1184,@"SceneModel/Scene_YuZhou/zhuangshijianzhu4");
			mapConfig.Add(1185,@"SceneModel/Scene_YuZhou/zhuangshijianzhu5");
			mapConfig.Add(1186,@"SceneModel/Scene_YuZhou/zhuangshimen");
			mapConfig.Add(1187,@"SceneModel/Scene_YuZhou/zhuangshimen2");
			mapConfig.Add(1188,@"SceneModel/Scene_YuZhou/zhuangshipan");
			mapConfig.Add(1189,@"SceneModel/Scene_YuZhou/zhuangshipin1");
			mapConfig.Add(1190,@"SceneModel/Scene_YuZhou/zhuangshipin2");
			mapConfig.Add(1191,@"SceneModel/Scene_YuZhou/zhuangshipin3");
			mapConfig.Add(1192,@"SceneModel/Scene_YuZhou/zhuangshipin4");
			mapConfig.Add(1193,@"SceneModel/Scene_YuZhou/zhuangshipin5");
			mapConfig.Add(1194,@"SceneModel/Scene_YuZhou/zhuangshipin6");
			mapConfig.Add(1195,@"SceneModel/Scene_YuZhou/zhuangshipin7");
			mapConfig.Add(1196,@"SceneModel/Scene_YuZhou/zhuangshiwu-daxingzhizhu");
			mapConfig.Add(1197,@"SceneModel/Scene_YuZhou/zhuangshiwu-dianshi");
			mapConfig.Add(1198,@"SceneModel/Scene_YuZhou/zhuangshiwu-tongdaodimian");
			mapConfig.Add(1199,@"SceneModel/Scene_YuZhou/zhuangshiwu-yuanhuantongdao");
			mapConfig.Add(1200,@"SceneModel/Scene_YuZhou/zhuangshiwu_ludeng");
			mapConfig.Add(1201,@"SceneModel/Scene_YuZhou/zhuangshiwu_zhizhu");
			mapConfig.Add(1202,@"SceneModel/Scene_YuZhou/zhuzi");
			mapConfig.Add(1203,@"SceneModel/BG/BG1");
			mapConfig.Add(1204,@"SceneModel/BG/BG1_1");
			mapConfig.Add(1205,@"SceneModel/BG/city_bg");
			mapConfig.Add(1206,@"SceneModel/BG/sky_di");
  }

  /// <summary>
  /// Returns the live static dictionary, not a copy, so any change a caller makes is also seen by
  /// GetPrefabName. No instance exists to call this on until getInstance has run.
  /// </summary>
  public Dictionary<int, string> getConfig()
  {
    return mapConfig;
  }


  /// <summary>
  /// Looks up one id, and an unknown id yields an empty string rather than null or an exception.
  /// For example, 1003 gives SceneModel/Scene_C1/car01_a_po and 999 gives "".
  /// </summary>
  public string GetPrefabName(int index)
  {
    string reStr = string.Empty;
    // TryGetValue sets reStr to null when the key is missing, which is why the miss path returns
    // string.Empty explicitly instead of returning reStr.
    if (mapConfig.TryGetValue(index, out reStr))
    {
      return reStr;
    }
    return string.Empty;
  }
}

/// <summary>
/// Attached to a placed object; the transform of this component is what gets recorded and restored.
/// </summary>
public class RecordInfo : MonoBehaviour
{
    /// <summary>
    /// Copied into RecordData.prefabId by Serialized; Deserialize neither reads nor changes it.
    /// </summary>
    public int prefabId;
    /// <summary>
    /// Hidden from the Inspector but still public; none of the methods here read or write it.
    /// </summary>
    [HideInInspector]
    public bool isInViewRect;
    /// <summary>
    /// Builds a new RecordData on each call, holding value copies of the pose, so the result does
    /// not change when the object moves later.
    /// </summary>
    public RecordData Serialized()
    {
        return RecordUtil.Serialized(transform, prefabId);
    }

    /// <summary>
    /// Can restore onto a different instance with the same hierarchy, since renderers are matched
    /// only by index.
    /// </summary>
    public void Deserialize(RecordData info)
    {
        RecordUtil.Deserialize(transform, info);
    }
}

      // 光照数据
[Serializable]
public class LightmapData
{
    // 光照缩放偏移
    public Vector4 lightmapTilingOffset;
    // 光照索引
    public int lightmapIndex;
}

// 记录结点的数据
[Serializable]
public class RecordData
{
    /// <summary>
    /// 预制体Id
    /// </summary>
    public int prefabId;
    /// <summary>
    /// 位置
    /// </summary>
    public Vector3 position;
    /// <summary>
    /// 本地缩放
    /// </summary>
    public Vector3 localScale;
    /// <summary>
    /// 旋转
    /// </summary>
    public Quaternion rotation;
    /// <summary>
    /// 子项数据
    /// </summary>
    public List<RecordDataChild> childData;
}

// 记录结点的数据
[Serializable]
public class RecordDataChild
{
    // 光照贴图数据
    public LightmapData lightmap;
}

/// <summary>
/// Stateless static helpers; Serialized and Deserialize must walk the same hierarchy shape for the
/// index pairing to line up.
/// </summary>
public class RecordUtil
{
    // 序列化
    public static RecordData Serialized(Transform trans, int prefabId)
    {
        RecordData recordData = new RecordData();
        recordData.prefabId = prefabId;
        // Position and rotation are captured in world space while scale is local. A restore under
        // a parent with a different scale therefore gives a different world size, even though the
        // world position matches.
        recordData.position = trans.position;
        recordData.rotation = trans.rotation;
        recordData.localScale = trans.localScale;
        recordData.childData = new List<RecordDataChild>();
        // GetComponentsInChildren includes a Renderer on trans itself and, called with no
        // argument, skips inactive GameObjects. A renderer that is inactive now but active at load
        // time shifts every later index.
        Renderer[] renderers = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // One entry per renderer, in array order, so entry i belongs to renderer i.
            recordData.childData.Add(SerializedChild(renderers[i]));
        }
        return recordData;
    }
    #region  SerializedChild

    // 序列化子项
    private static RecordDataChild SerializedChild(Renderer render)
    {
        // Each child record gets its own new LightmapData, so entries never share an object.
        RecordDataChild recordData = new RecordDataChild();
        recordData.lightmap = new LightmapData();
        // lightmapIndex picks which baked lightmap the renderer samples, with -1 meaning none.
        // lightmapScaleOffset holds the UV scale in x,y and the offset in z,w; for example, (0.5,
        // 0.5, 0.25, 0) samples a half-size region starting a quarter of the way across.
        recordData.lightmap.lightmapIndex = render.lightmapIndex;
        recordData.lightmap.lightmapTilingOffset = render.lightmapScaleOffset;
        return recordData;
    }
    #endregion

    // 反序列化
    public static void Deserialize(Transform trans, RecordData info)
    {
        // Position and rotation are applied as world values regardless of trans's current parent;
        // only the scale is parent-relative.
        trans.position = info.position;
        trans.rotation = info.rotation;
        trans.localScale = info.localScale;
        // Fetched with the same active-only rule as Serialized, so an unchanged hierarchy yields
        // the same index order.
        Renderer[] renderers = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // Guards against a shorter saved list. With 3 renderers now and 2 saved entries,
            // renderers 0 and 1 are updated and renderer 2 keeps its current lightmap settings.
            // Saved entries beyond the renderer count are ignored.
            if (info.childData.Count > i)
            {
                DeserializeChild(renderers[i], info.childData[i]);
            }
        }
    }

    // 反序列化
    private static void DeserializeChild(Renderer render, RecordDataChild info)
    {
        // Only the two lightmap fields are restored; materials, enabled state and other renderer
        // settings stay as they are.
        render.lightmapIndex = info.lightmap.lightmapIndex;
        render.lightmapScaleOffset = info.lightmap.lightmapTilingOffset;
    }
}
