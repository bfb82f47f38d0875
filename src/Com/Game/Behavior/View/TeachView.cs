/*
 * Shows a tutorial panel whose picture depends on the fight mode: the team image in team mode and
 * the free image in any other mode. Closing it records the tutorial settings and sends the player
 * into the scene.
 */
using UnityEngine;
using Com.Game.Data;
using Com.Data;
using Com.Game;
using Com.Game.Behavior.Model;
using DORVOZA.Common;

namespace Com.Game.Behavior.View
{
    /// <summary>
    /// 组队教学界面
    /// </summary>
    public class TeachView : BaseView<TeachView>
    {
        private Button m_btnClose;
        
        private GameObject m_goFreeTeach;   //自由教学
        private GameObject m_goTeamTeach;   //组队教学

        public override string prefabName { get { return "TeachView"; } }
        public override bool isFullUI { get { return false; } }
        public override bool isCloseMainUI { get { return false; } }
        public override bool isNeedShowBg { get { return true; } }
        public override ViewType viewType { get { return ViewType.NormalView; } }
        public override ViewLayer layerType { get { return ViewLayer.UI2; } }

        protected override void Init()
        {
            m_btnClose = FindComponent<Button>("BtnClose");
            // Added with +=, so this handler joins any handler already set.
            m_btnClose.onClick += ClickClose;
            m_btnClose.label.text = TLanguage.GetContent(240215);

            m_goFreeTeach = FindTransform("TexFreeTeach").gameObject;
            m_goTeamTeach = FindTransform("TexTeamTeach").gameObject;
        }

        protected override void HanderAfterOpenView()
        {
            base.HanderAfterOpenView();

            // Exactly one of the two images is visible after the view opens.
            if(Singleton<FightModel>.Instance.mode == FightMode.Team)
            {
                m_goFreeTeach.SetActive(false);
                m_goTeamTeach.SetActive(true);
            }
            else
            {
                m_goFreeTeach.SetActive(true);
                m_goTeamTeach.SetActive(false);
            }
        }

        void ClickClose(GameObject go)
        {
            CloseView();
            // isFreeTeach is set on every close, teamTeach is cleared only in team mode, and the
            // scene is entered after both.
            SettingCfg.isFreeTeach = true;
            //设置自由教学
            if (Singleton<FightModel>.Instance.mode == FightMode.Team)
                SettingCfg.teamTeach = false;
            SceneManager.Instance.MyselfEnterScene();
        }

    }
}
