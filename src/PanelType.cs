/// <summary>
/// Panel ids with explicit values from 1 to 12. They don't line up with EnumUIType, where PanelMain
/// is 0 because None is -1, so a value of one enum can't be cast to the other.
/// </summary>
public enum PanelType
{
    PanelMain = 1,              //主界面                       
    PanelSelectAoteman = 2,     //选择界面                      
    PanelSkill = 3,             //技能界面                   
    PanelWeapon = 4,            //武器界面                      
    PanelOfUpdate = 5,          //奥特曼提升界面                 
    PanelSelectChapter = 6,     //通关界面                       
    PanelChapterGoal = 7,       //关卡目标界面                
    PanelShop = 8,              //商城
    GamePanel = 9,            //游戏界面
    PanelSuccess = 10,          //通关成功                        
    PanelFial = 11,             //通关失败界面                    
    PanelTanChu = 12,             //弹出广告界面                    
}
