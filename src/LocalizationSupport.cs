/*
 * Loads a table of localized UI strings for one language from an XML text asset under Resources
 * and applies it to the scene's uGUI labels. All state is static, so every copy of the component
 * and every caller of GetString share one language setting and one table. Awake calls LoadStrings,
 * which finds the child of the root strings element named after the current language and fills the
 * string and image tables from its elements keyed by id. LoadStrings then adds a fixed set of
 * Chinese entries written in code. Start swaps any Text whose whole content is a key for its
 * value, and a language change only takes effect on the next LoadStrings call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The state is static but lives on a MonoBehaviour, so placing the component in a scene runs the
/// load in Awake and the label pass in Start, while the static members can also be called with no
/// instance.
/// </summary>
public class LocalizationSupport : MonoBehaviour {

    /// <summary>
    /// Should local system language be used (overrides current language)
    /// </summary>
    public static bool UseSystemLanguage {
        get { return useSystemLanguage; }
        // Turning this on copies Application.systemLanguage into the current language and moves
        // the old value to previousLanguage, so switching from English to German makes
        // StringsLoaded false until LoadStrings runs again; turning it off keeps the current
        // language as it is.
        set { useSystemLanguage = value; if (useSystemLanguage) { previousLanguage = currentLanguage; currentLanguage = Application.systemLanguage; } }
    }

    /// <summary>
    /// Path to localized strings XML file (relative inside Resources)
    /// </summary>
    public static string StringsXMLPath {
        get { return stringsXMLPath; }
        // Names a text asset under a Resources folder, without its file extension, as
        // Resources.Load expects. StringsLoaded does not look at this path, so after changing it
        // LoadStrings must be called to read the new file.
        set { stringsXMLPath = value; }
    }

    /// <summary>
    /// Current language
    /// </summary>
    public static SystemLanguage CurrentLanguage {
        get { return currentLanguage; }
        // Assignments are dropped while UseSystemLanguage is true, which is its default, so that
        // must be set to false first; assigning a different language then makes StringsLoaded
        // false until the next LoadStrings.
        set { if (!useSystemLanguage) { previousLanguage = currentLanguage; currentLanguage = value; } }
    }

    /// <summary>
    /// Returns true if strings are already loaded
    /// </summary>
    public static bool StringsLoaded {
        // previousLanguage only catches up with currentLanguage at the very end of a full
        // LoadStrings, so this reports stale data after any language change and otherwise reports
        // whether a table has ever been built.
        get { if (previousLanguage != currentLanguage) { return false; } else { return !(strings == null); } }
    }

    /// <summary>
    /// Private storages for those properties
    /// </summary>
    private static string stringsXMLPath = "English";
    /// <summary>
    /// Static initializers run in declaration order and previousLanguage is declared after this
    /// field, so both start as English and the first Awake loads English unless a language property
    /// was assigned before it.
    /// </summary>
    private static SystemLanguage currentLanguage = SystemLanguage.English;
    /// <summary>
    /// The initializer does not go through the UseSystemLanguage setter, so currentLanguage stays
    /// English until that property is assigned, even though this flag already blocks
    /// CurrentLanguage assignments.
    /// </summary>
    private static bool useSystemLanguage = true;

    /// <summary>
    /// Private strings variables
    /// </summary>
    private static XmlDocument stringsXml = null;
    /// <summary>
    /// Stays null until a LoadStrings call gets past the language lookup; GetString checks for null
    /// directly and Start checks it through StringsLoaded.
    /// </summary>
    private static Dictionary<string, string> strings = null;
    /// <summary>
    /// Holds the text of image elements by id in a table apart from strings, so an image and a
    /// string may use the same id without clashing.
    /// </summary>
    private static Dictionary<string, string> images = null;

    /// <summary>
    /// Language that was used for loading of strings (to reload if language is different)
    /// </summary>
    private static SystemLanguage previousLanguage = currentLanguage;

    /// <summary>
    /// Awake method
    /// </summary>
    private void Awake () {
        // Load strings on script initialization
        LoadStrings();
    }

    /// <summary>
    /// Start method
    /// </summary>
    private void Start () {
        // Check for loading of strings
        if (!StringsLoaded) { return; }
        // Get all texts in game, that needs to be replaced
        Text[] texts = Resources.FindObjectsOfTypeAll<Text>();
        // FindObjectsOfTypeAll also returns inactive objects and Text components on assets such as
        // prefabs; those are in no scene and are skipped. A label is replaced only when its whole
        // text equals a key, for example "Back" becomes "返回". After that it no longer matches a key.
        foreach (Text text in texts) {
            // Inactive objects that belong to a loaded scene still pass this check, so hidden
            // panels are localized too. Text created after this Start runs, such as a prefab
            // instantiated later, is not part of this pass.
            if (!text.gameObject.scene.IsValid()) { continue; }
            // Ignore missing strings
            if (!strings.ContainsKey(text.text)) { continue; }
            // Update text to localized
            text.text = strings[text.text];
        }
    }

    /// <summary>
    /// Loads all strings from XML file
    /// </summary>
    public static void LoadStrings () {
        // Get XML file
        TextAsset stringsXMLFile = (TextAsset)Resources.Load(stringsXMLPath);
        // Initialize XML loader
        stringsXml = new XmlDocument();
        // Try to parse an XML file as strings
        try { stringsXml.LoadXml(stringsXMLFile.text); } catch (Exception) { throw new Exception("Localization Support: Could not load strings XML file. It is either empty or doesn't exist."); }
        // Get strings node
        XmlNode strings_node = null;
        // Only the first strings element in the document is searched. With none, the load throws
        // here, and any tables from an earlier load stay in place.
        if (stringsXml.GetElementsByTagName("strings").Count == 0) { throw new Exception("Localization Support: Strings XML is invalid."); }
        // Walks only the direct children of that element; XML comments and whitespace text among
        // them carry names such as #comment or #text and never match a language.
        foreach (XmlNode node in stringsXml.GetElementsByTagName("strings")[0].ChildNodes) {
            // The element name must equal the enum name exactly, case included, so
            // SystemLanguage.ChineseSimplified needs a child element named ChineseSimplified.
            if (node.LocalName == currentLanguage.ToString()) {
                strings_node = node;
                // Stopping at the first match means a second node for the same language further
                // down the file is ignored.
                break;
            }
        }
        // Check for null
        if (strings_node == null) { throw new Exception("Localization Support: Strings for current language (" + currentLanguage.ToString() + ") are not present."); }
        // Initialize strings Dictionaries
        strings = new Dictionary<string, string>();
        // The new tables are created only after a language node was found, so a failed lookup
        // leaves the earlier tables and previousLanguage untouched.
        images = new Dictionary<string, string>();
        // Iterate all string nodes
        foreach (XmlNode node in strings_node.ChildNodes) {
            // A child that is not an element with an id attribute, such as an XML comment, is
            // skipped.
            if (node.Attributes == null || node.Attributes["id"] == null) { continue; }
            // InnerText joins all text inside the element, so nested elements are flattened to
            // plain text. When an id repeats, the first element's text is kept and later ones are
            // only logged.
            string id = node.Attributes["id"].Value;
            // Check for duplicate nodes
            if ((node.LocalName == "image" ? images : strings).ContainsKey(id)) { Debug.LogError("Localization Support: Duplicate string found: " + id); continue; }
            // Switch to correct Dictionary
            switch (node.LocalName) {
                // Only elements named string or image are stored. Any other element with an id is
                // checked for duplicates against the strings table and is then dropped by this
                // switch.
                case "string":
                    strings.Add(id, node.InnerText);
                    break;
                case "image":
                    images.Add(id, node.InnerText);
                    break;
            }
        }
       
				//Cобытия -------------------------------------------------
				strings["hlpMap1"] = ("在这里使用磁铁");
				// These entries use the indexer, which adds a key or overwrites an XML value with
				// the same id. They are applied whichever language node was read, so hlpMap2 holds
				// this text even after an English load.
				strings["hlpMap2"] = ("在这使用跳跃");
				strings["hlpMap3"] = ("水域将降低你的速度");
				strings["hlpMap4"] = ("避开炸弹");
				strings["hlpMap5"] = ("尝试传送");
				strings["hlpMap6"] = ("收集圆球");
				strings["hlpMap7"] = ("避开爆炸");
				strings["hlpMap8"] = ("收集所有物品！");
				strings["hlpMap9"] = ("活动更强大（+15%）");

				//Цели -------------------------------------------------
				strings ["goal1"]= ("完成培训阶段");
				// The goal keys here and the gl keys below use the same numbers, 1 to 40, one for
				// one.
				strings ["goal2"]= ("空中飞行得100分");
				strings ["goal3"]= ("收集1000点空中飞行积分");
				strings ["goal4"]= ("收集3000点空中飞行积分");
				strings ["goal5"]= ("捡取30个绿色活动");
				strings ["goal6"]= ("捡取100绿色活动");
				strings ["goal7"]= ("捡取200绿色活动");
				strings ["goal8"]= ("捡取25橙色活动");
				strings ["goal9"]= ("捡取75橙色活动");
				strings ["goal10"]= ("捡取125橙色活动");
				strings ["goal11"]= ("捡取50蓝色活动");
				strings ["goal12"]= ("捡取400蓝色活动");
				strings ["goal13"]= ("捡取800蓝色活动");
				strings ["goal14"]= ("收集50颗星星");
				strings ["goal15"]= ("收集80颗星星");
				strings ["goal16"]= ("收集110颗星星");
				strings ["goal17"]= ("跳150次跳板");
				strings ["goal18"]= ("跳200次跳板");
				strings ["goal19"]= ("跳250次跳板");
				strings ["goal20"]= ("收集5枚金牌");
				strings ["goal21"]= ("收集10枚金牌");
				strings ["goal22"]= ("收集20枚金牌");
				strings ["goal23"]= ("获取橙色");
				strings ["goal24"]= ("获取蓝色");
				strings ["goal25"]= ("获取黄金包");
				strings ["goal26"]= ("将“磁铁力”升级到100% ");
				strings ["goal27"]= ("将“跳跃力”升级到100%");
				strings ["goal28"]= ("将“加速力”升级到100%");
				strings ["goal29"]= ("收集5件文物");
				strings ["goal30"]= ("收集10件文物");
				strings ["goal31"]= ("收集20件文物");
				strings ["goal32"]= ("击败5名对手");
				strings ["goal33"]= ("击败12名对手");
				strings ["goal34"]= ("击败18名对手");
				strings ["goal35"]= ("找一块水晶");
				strings ["goal36"]= ("完成5项特殊任务");
				strings ["goal37"]= ("完成12项特殊任务");
				strings ["goal38"]= ("完成18项特殊任务");
				strings ["goal39"]= ("获取红色");
				strings ["goal40"]= ("获取任何改进");

				// Each glN value is a separate entry from goalN, so editing the text of one does
				// not change the other.
				strings ["gl1"]= ("你已经完成了培训阶段");
				strings ["gl2"]= ("你已经为空中飞行收集了100分");
				strings ["gl3"]= ("你已经为空中飞行收集了1000分");
				strings ["gl4"]= ("你已经为空中飞行收集了3000分");
				strings ["gl5"]= ("你参加了30项绿色活动");
				strings ["gl6"]= ("你参加了100项绿色活动");
				strings ["gl7"]= ("你参加了200项绿色活动");
				strings ["gl8"]= ("你参加了25项橙色活动");
				strings ["gl9"]= ("你参加了75项橙色活动");
				strings ["gl10"]= ("你参加了125项橙色活动");
				strings ["gl11"]= ("你参加了50项蓝色活动");
				strings ["gl12"]= ("你参加了400项蓝色活动");
				strings ["gl13"]= ("你参加了800项蓝色活动");
				strings ["gl14"]= ("你收集了50颗星");
				strings ["gl15"]= ("你收集了80颗星");
				strings ["gl16"]= ("你收集了110颗星");
				strings ["gl17"]= ("你跳了150次跳板");
				strings ["gl18"]= ("你跳了200次跳板");
				strings ["gl19"]= ("你跳了250次跳板");
				strings ["gl20"]= ("你获得了5枚金牌");
				strings ["gl21"]= ("你获得了10枚金牌");
				strings ["gl22"]= ("你获得了20枚金牌");
				strings ["gl23"]= ("你获得了橙色");
				strings ["gl24"]= ("你获得了蓝色");
				strings ["gl25"]= ("你获得了黄金包");
				strings ["gl26"]= ("你已经把“力量放大”升级到100%");
				strings ["gl27"]= ("你已经将“跳跃力”提升到100%");
				strings ["gl28"]= ("你已经将“加速力”提升到100%");
				strings ["gl29"]= ("你收集了5件文物");
				strings ["gl30"]= ("你收集了10件文物");
				strings ["gl31"]= ("你收集了20件文物");
				strings ["gl32"]= ("你打败了5个对手");
				strings ["gl33"]= ("你打败了12个对手");
				strings ["gl34"]= ("你打败了18个对手");
				strings ["gl35"]= ("你找到了水晶");
				strings ["gl36"]= ("你完成了5项特殊任务");
				strings ["gl37"]= ("你完成了12项特殊任务");
				strings ["gl38"]= ("你完成了18项特殊任务");
				strings ["gl39"]= ("你获得了红色");
				strings ["gl40"]= ("你获得了这个改进");

				
				//Данные --------------------------------------------------------------------------
				strings["map_00"] = ("培训");
				// Level titles are keyed by a two-digit index, map_00 through map_19, twenty
				// entries in all.
				strings["map_01"] = ("轻松开始");
				strings["map_02"] = ("在公路上");
				strings["map_03"] = ("分岔路口");
				strings["map_04"] = ("在风景中");
				strings["map_05"] = ("爆炸地点");
				strings["map_06"] = ("危险桥梁");
				strings["map_07"] = ("高森林");
				strings["map_08"] = ("流星雨");
				strings["map_09"] = ("倾斜");
				strings["map_10"] = ("危险峡谷");
				strings["map_11"] = ("在飞行中");
				strings["map_12"] = ("在深渊边缘");
				strings["map_13"] = ("顺流");
				strings["map_14"] = ("悬崖下");
				strings["map_15"] = ("山地隧道");
				strings["map_16"] = ("在山峰上");
				strings["map_17"] = ("石头般的下降");
				strings["map_18"] = ("光速");
				strings["map_19"] = ("在水晶后面");

				strings["best_res"] = ("你的最佳成绩");

				strings["artifact"] = ("工艺品");
				strings["collected"] = ("收集");
				strings["not_collected"] = ("未收集");

				strings["enemy"] = ("敌人");
				strings["def_enemy"] = ("打败敌人");
				strings["def_enemy_text"] = ("先到终点线");

				strings["spec_mis"] = ("特别任务");
				strings["improve_time"] = ("提高时间");

				strings["spec_bomb"] = ("到达终点线绕过炸弹");
				strings["spec_teleport"] = ("通过传送带到达终点线");
				strings["spec_teleport_time"] = ("你只有:");
				strings["spec_collect"] = ("收集能量球");
				strings["spec_collect_goal"] = ("超过:");
				strings["spec_reactive"] = ("以反应速度到达终点！");
				strings["spec_laserBoom"] = ("到达激光束周围的终点线");

				strings["ball1"] = ("磁铁");
				strings["ball2"] = ("跳跃");
				strings["ball3"] = ("加速");
				strings["ball4"] = ("减速");

				strings ["upgrade"]= ("升级");
				strings ["color"]= ("颜色");
				strings ["improvement"]= ("改进");
				strings ["free"]= ("免费");
				strings["improve_free"] = ("免费尝试任何改进！");
				strings["improve_free_upg"] = ("免费升级能力！");
				strings ["timer_sec"]= ("秒");
				strings ["timer_min"]= ("分");
				strings ["timer_hour"]= ("小时");


				strings ["buy_desc"]= (" ");
				strings["new_lvl"] = ("你已经达到了一个新的等级");
				strings["more_hard"] = ("非常困难");
				strings["Not_done"] = ("没完成");
				strings["Done"] = ("完成");

				strings["info_b1"] = ("你应该到第五等级来选择颜色");
				strings["info_b2"] = ("你应该到第十等级来选择颜色");
				strings["info_spec"] = ("即将开放");
				strings["info_cong"] = ("恭喜!");
				strings["info_gl1"] = ("你已经完成了培训阶段");

				// Buttons -------------------------------------------------------

				strings["Ready"] = ("准备！");
				// Keys in this section are written like English button captions, which lets Start
				// replace a Text whose whole content is Continue, Restart or Back without any
				// per-label code.
				strings["Continue"] = ("继续");
				strings["Restart"] = ("重来");
				strings["MainMenu"] = ("主菜单");
				strings["backToMenu"] = ("返回菜单");
				strings["Exit"] = ("退出");
				strings["Begin"] = ("开始");
				strings["Lets"] = ("让我们开始吧！");
				strings["Choose"] = ("选择关卡");
				strings["Back"] = ("返回");
				strings["Yes"] = ("是的");
				strings["No"] = ("不了");
				strings["Cancel"] = ("取消");
				strings["Close"] = ("关闭");
				strings["Okay"] = ("好的!");

				strings["2x_exp"] = ("获取2倍经验");
				strings["Buy_gold"] = ("获取金币");

				strings["Slip_force"] = ("滑动速度");
				strings["Turning_speed"] = ("转向速度");
				strings["Moving_force"] = ("吸引距离");
				strings["Starting_speed"] = ("初始速度");
				strings["Protection_time"] = ("磁铁力");
				strings["Jump_force"] = ("跳跃力");
				strings["Acceleration_force"] = ("加速力");
				strings["slow_time"] = ("减速时间");

				strings["Broken_trees"] = ("在空中:");
				strings["Jump_springboards"] = ("跳板跳跃:");
				strings["Picked_up_activities"] = ("收集的活动:");

				strings["Get_gold"] = ("增加金币");
				// The amounts inside these values are fixed text, not formatted from any variable
				// at runtime.
				strings["Get_gold1"] = ("+2,500 金币");
				strings["Get_gold2"] = ("+6,250 金币");
				strings["Get_gold3"] = ("+11,250 金币");

				strings["Get_exp"] = ("你后面获得的经验x2");
				strings["Get_exp1"] = ("2倍经验");

				strings["Get_unbreak"] = ("你的球体不会被破坏（即使是因为爆炸）");
				strings["Get_unbreak1"] = ("不可破坏的");

				// The \n escape is a real line break in the C# string, so these labels render on
				// two lines; Cart1 and Cart3 below rely on the same escape.
				strings["Get_unbreakOn"] = ("开启\n点击关闭");
				strings["Get_unbreakOff"] = ("关闭\n点击开启");

				strings["Get_color"] = ("红色会给你“慢动作”的能力");
				strings["Get_color1"] = ("红色");

				strings["Get_vip"] = ("以完美折扣购买所有商品！");
				strings["Get_vip0"] = ("会员礼包");
				strings["Get_vip1"] = ("获取");

				strings["Get_start"] = ("最好的开局选择！");
				strings["Get_start0"] = ("新手礼包");
				strings["Get_start2"] = ("仅适用于:");
				strings["Get_start3"] = ("关闭窗口后，启动程序包将不可用");

				strings["Current_level"] = ("当前等级:"); 
				strings["Next_level"] = ("到下一级:");

				strings ["Upg_1"]= ("是否要升级“滑动速度”？");
				
				strings ["Upg_2"]= ("是否要升级“转动速度”？");
				strings ["Upg_3"]= ("你想升级“吸引力距离”吗？");
				strings ["Upg_4"]= ("是否要升级“启动速度”？");
				
					
				strings ["Upg_5a"]= ("是否要升级“磁铁力”？");
				strings ["Upg_5b"]= ("是否要升级“跳跃力”？");
				strings ["Upg_5c"]= ("是否要升级“加速力”？");
				strings ["Upg_5d"]= ("是否要升级“减速”时间？");
 

				strings ["Upg_cart1"]= ("你想把“转弯速度”提高15%吗？");
				strings ["Upg_cart2"]= ("你想增加“活动能力”+15%？");
				strings ["Upg_cart3"]= ("你想加快恢复能力的时间吗？");
				strings ["Upg_cart4"]= ("你想买2倍的体验吗？");
				
				strings ["Upg_ball1"]= ("你想获取橙色的吗？");
				strings ["Upg_ball2"]= ("你想获取蓝色的吗？");
	

				strings ["Upg_1_desc"]= ("你的速度将更快");
				strings ["Upg_2_desc"]= ("左右移动速度将更快");
				strings ["Upg_3_desc"]= ("吸引物体距离将加大");
				strings ["Upg_4_desc"]= ("启动速度将加快");

				strings ["Upg_5a_desc"]= ("磁铁作用时间增长");
				strings ["Upg_5b_desc"]= ("跳跃能力将提高");
				strings ["Upg_5c_desc"]= ("加速能力将提高");
				strings ["Upg_5d_desc"]= ("减速时间将提高");

				strings ["Upg_cart1_desc"]= ("左右滑动速度提高15%");
				strings ["Upg_cart2_desc"]= ("拾取活动能力提高15%");
				strings ["Upg_cart3_desc"]= ("恢复能力的时间会快5秒");
				strings ["Upg_cart4_desc"]= ("通过的经验阶段将加倍");

				strings ["Upg_ball1_desc"]= ("橙色给你跳跃的能力");
				strings ["Upg_ball2_desc"]= ("蓝色给你加速的能力");

				strings["Level"] = ("您的等级应该更高或相等：");
				strings["Level2"] = ("此改进的数量不能超过30");
				strings["Level3"] = ("没有足够的货币");

				// Shop Carts -----------------------------------------
				strings["Welcome_to_shop"] = ("改进清单");
				strings ["Cart1"]= ("提高转动\n速度15%");
				strings ["Cart1a"]= (" 品质 : 1 0");
				strings ["Cart1b"]= ("无限");
				strings ["Cart2"]= ("增加精选活动的力量+15%");
				strings ["Cart3"]= ("加快恢复能力的时间\n5秒");
				strings ["Cart4"]= ("2倍经验");
				strings ["Cart5"]= ("牢不可破");

				strings ["CartNot"]= ("特殊任务不可用");
				strings ["CartDis"]= ("改进无效");
				strings ["CartEmpty"]= ("还没有获得任何改进");

				strings ["Stars"]= ("星星:");
				strings ["Medal"]= ("奖牌:");
				strings ["SpecMis"]= ("特别任务:");
				strings ["Best_record"]= ("最佳纪录:");
				strings ["Again"]= ("再来一次");

				strings ["RestartPanel"]= ("确定重来吗?");
				strings ["MainMenuPanel"]= ("是否回到主菜单?");
				strings ["ExitPanel"]= ("是否退出?");				

				strings["Settings"] = ("设置");
				strings["Goals"] = ("目标列表");
				strings["Sound"] = ("音效音量");
				strings["Music"] = ("音乐音量");
				strings["Lighting_quality"] = ("画质");
				strings["Low"] = ("中");
				strings["Medium"] = ("高");
				strings["High"] = ("超高");
				strings["Visibility_range"] = ("阴影品质");
				strings["Near"] = ("关闭");
				strings["Middle"] = ("中");
				strings["Far"] = ("高");

				strings["Achievements"] = ("成就");

				strings["Statistics"] = ("统计");
				strings["Authors"] = ("作者");

				strings["New"] = ("新的");
				strings["Loading"] = ("加载中...");

				strings["Skip"] = ("跳过");

				strings["allert_head"] = ("我们期待你!");
				strings ["allert_body"]= ("也许你想继续你的旅程");

				strings ["train01"]= ("全球灾难即将来临");
				strings ["train02"]= ("只有水晶才能阻止");
				strings ["train03"]= ("我们准备了一个拯救地球的小组");
				strings ["train04"]= ("你是——他们中的一个能做到这一点的人！");
				strings ["train05"]= ("是时候开始你的旅程了");

				strings["train2_h"] = ("教练");
				strings["train2_b"] = ("将会帮助你\n去拯救世界");

				strings["train4_h"] = ("训练颜色");
				strings["train4_b"] = ("给你高速。在训练和特殊任务期间提供颜色 ");

				strings["train5_h"] = ("水晶");
				strings["train5_b"] = ("你必须找到它。水晶可以阻止灾难 ");

				strings["train6_h"] = ("最高点");
				strings["train6_b"] = ("晶体应送至最高点");

				strings["train8_h"] = ("控制类型");

				strings["help1_h"] = ("绕着草地走");
				strings["help1_b"] = ("草会降低你的速度。试着在路上翻滚");

				strings["help2_h"] = ("收集硬币");
				strings["help2_b"] = ("他们会帮助你获得各种奖金");

				strings["help3_h"] = ("拾取加速");
				strings["help3_b"] = ("它短暂增加你的速度");

				strings["help4_h"] = ("收集工件");
				strings["help4_b"] = ("每个级别都有工件。要得到水晶，你必须收集所有的");

				strings["stageBlock"] = ("你应该在进入下一阶段之前完成每一项任务");

				strings["stgBlock1_02"] = ("获得1枚金牌");
				strings["stgBlock2_02"] = ("完成培训关卡");
				strings["stgBlock3_02"] = ("收集1件物品");

				strings["stgBlock1_03"] = ("收集3枚金牌");
				strings["stgBlock2_03"] = ("击败1个敌人");
				strings["stgBlock3_03"] = ("完成1项特殊任务");
				strings["stgBlock4_03"] = ("“滑动速度”应大于或等于30% ");

				strings["stgBlock1_04"] = ("收集5枚金牌");
				strings["stgBlock2_04"] = ("击败3个敌人");
				strings["stgBlock3_04"] = ("完成3项特殊任务");
				strings["stgBlock4_04"] = ("你应该是橙色的");

				strings["stgBlock1_05"] = ("获得8枚金牌");
				strings["stgBlock2_05"] = ("击败6个敌人");
				strings["stgBlock3_05"] = ("完成6项特殊任务");
				strings["stgBlock4_05"] = ("“启动速度”应大于或等于50% ");

				strings["stgBlock1_06"] = ("获得11枚金牌");
				strings["stgBlock2_06"] = ("击败9个敌人");
				strings["stgBlock3_06"] = ("完成9项特殊任务");
				strings["stgBlock4_06"] = ("你应该有蓝色的");

				strings["stgBlock1_07"] = ("获得14枚金牌");
				strings["stgBlock2_07"] = ("击败12个敌人");
				strings["stgBlock3_07"] = ("完成12项特殊任务");
				strings["stgBlock4_07"] = ("“转动速度”应大于或等于80% ");

				strings["stgBlock1_08"] = ("收集17枚金牌");
				strings["stgBlock2_08"] = ("击败15个敌人");
				strings["stgBlock3_08"] = ("完成15项特殊任务");
				strings["stgBlock4_08"] = ("“转动速度”应大于或等于80%");

				strings["gameDev"] = ("游戏开发");
				strings["music"] = ("音乐和有用资源");

				strings ["checkpoint"]= ("检查点");
				strings ["checkpoint_text"]= ("是否要从上一个检查点开始？");

			// Recording the loaded language here is what lets StringsLoaded return true. Every
			// throw above leaves before this line, so a load that fails after a language change
			// keeps StringsLoaded false.
			previousLanguage = currentLanguage;
			}

    /// <summary>
    /// Returns localized string by ID
    /// </summary>
    /// <param name="id">String ID from XML file</param>
    /// <returns>Localized string</returns>
    public static string GetString (string id) {
        // Check for loaded strings
        if (strings == null) { Debug.LogError("Localization Support: Tried to get string: " + id + " while Strings XML is not loaded!"); return null; }
        // Check for string if it exists
        if (strings.ContainsKey(id)) {
            // Reads the table as it stands without checking StringsLoaded, so after a language
            // change but before LoadStrings the previous language's text is returned.
            return strings[id];
        } else {
            // In case the string ID is not defined.
            Debug.LogError("Localization Support: Tried to get string which does not exist: " + id);
            // Both failure paths log an error and return null rather than throw, so a caller that
            // assigns the result to a label gets null in place of text.
            return null;
        }
    }

    /// <summary>
    /// Returns SystemLanguage from string
    /// </summary>
    /// <param name="language">Language string</param>
    /// <returns>SystemLanguage value</returns>
    public static SystemLanguage StringToLanguage (string language) {
        try {
            // Passing true for ignoreCase lets english or ENGLISH parse to SystemLanguage.English,
            // and the result can be assigned to CurrentLanguage before calling LoadStrings.
            return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
        } catch (Exception) {
            // A null, empty or unknown name makes Enum.Parse throw, and every such case reaches
            // the caller as this one generic exception without the original error.
            throw new Exception("Localization Configuration: Language name is invalid!");
        }
    }

}
