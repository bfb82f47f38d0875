/*
 * Specialises the snake for the local player. The constructor gives it the scene's own sorting
 * layer and the top AI level. InitData fills it from a PlayerBaseInformationMsg_1410. AddScript
 * attaches MySnakeController and an AudioSource that PlaySound and StopSound use. After the prefab
 * loads, the object is named and tagged as the player, the camera follows its head and the loading
 * view is asked to close. Property overrides push changes to the HUD.
 */
using UnityEngine;
using Com.Net;

namespace Com.Core
{
    public class EntityMyself : EntitySnake
    {

        private uint _avgDelay;
        public uint avgDelay
        {
            get { return _avgDelay; }
            protected set { _avgDelay = value; }
        }

        public EntityMyself()
        {
            type = EntityType.Myself;
            sso = SceneManager.Instance.GetMyLayer();
            uuid = World.entityNewIndex++;
            aiLevel = RobotManager.MAX_AI_LEVEL;
        }

        /// <summary>
        /// Positions arrive scaled by 100: sc_x 12345 becomes posX 123.45. destNodeNum starts equal
        /// to the current length.
        /// </summary>
        public void InitData(PlayerBaseInformationMsg_1410 msg)
        {
            id = msg.sc_pid;
            sceneId = msg.sc_id;
            name = msg.sc_name;
            realNodeNum = msg.sc_real_len;
            currNodeNum = msg.sc_curr_len;
            destNodeNum = msg.sc_curr_len;
            statLength = msg.sc_len;
            firstNodeList = msg.sc_nodes;
            camp = msg.sc_team_id;
            Protected(msg.sc_protect_sec);
            isSpeedUp = msg.sc_speed_flag == 1;
            isFamilyWarTeamLeader = msg.sc_leader_flag == 1;
            // speed depends on both flags, so they are assigned first. cfgId is set before
            // speedEffectId so the latter can fall back to cfg.shineId.
            speed = World.cfg.SnakeSpeed(isSpeedUp, isFamilyWarTeamLeader);
            face = msg.sc_face / 100;
            posX = msg.sc_x / 100f;
            posY = msg.sc_y / 100f;
            Pos();
            cfgId = (int)msg.sc_res_id;
            wearId = (int)msg.sc_tire_id;
            wingId = (int)msg.sc_wing;
            speedEffectId = (int)msg.sc_speed_id;
            location = msg.sc_location;
            achieveId = (int)msg.sc_achieve_id;
            achieveLvl = msg.sc_achieve_lvl;
        }

        protected override void LoadResFinishCallback(GameObject prefab)
        {
            base.LoadResFinishCallback(prefab);
            GameObject.name = "myself";
            GameObject.tag = "Player";
            isInScreen = true;
            CheckVisible();
            if (MainCamera.Instance != null)
            {
                MainCamera.Instance.target = head;
            }
            SceneManager.Instance.LoadedMapCheckCloseLoadingView();
            EntityUtils.ActiveByPos(Transform, true);
            // Nodes are built here only when the loading view is closed or while watching, because
            // the base UpdateInfo skips InitNode for the local player.
            if (!LoadingView.Instance.isOpened || WatchManager.Instance.IsWatching)
            {
                World.myself.controller.InitNode(new Vector3(World.myself.posX, World.myself.posY, 0), World.myself.firstNodeList);
            }
        }

        protected override void AddScript()
        {
            controller = GameObject.AddComponent<MySnakeController>();
            audioSource = GameObject.AddComponent<AudioSource>();
            controller.snake = this;
        }

        #region attr
        public override int cfgId
        {
            get
            {
                return base.cfgId;
            }
            set
            {
                base.cfgId = value;
                // After the base setter resolves cfg, the HUD arrow takes the new arrow sprite,
                // and the body sprite is refreshed if a controller exists.
                MainView.Instance.SetArrow(cfg.arrow_sprite);
                if (controller != null)
                {
                    controller.UpdateBodySprite();
                }
            }
        }

        public override uint statLength
        {
            get
            {
                return base.statLength;
            }
            set
            {
                base.statLength = value;
                // The tip check runs once the length is at or below snakeLimitLen, the same limit
                // at which canSpeedUp turns false.
                if (statLength <= World.cfg.snakeLimitLen)
                {
                    MainView.Instance.CheckShowSpeedTip();
                }
            }
        }
        #endregion

        public override void Relive()
        {
            base.Relive();
            World.isCollideOther = false;
            // Rebuilds the node chain at the relive position from firstNodeList.
            if (controller != null) controller.InitNode(new Vector3(posX, posY, posZ), firstNodeList);
        }

        public override void Dead()
        {
            base.Dead();
            RobotManager.Instance.MyselfDead();
        }

        public override void PlaySound(int soundId)
        {
            SoundManager.PlaySoundWithAudioSource(soundId, audioSource);
        }

        public override void StopSound()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }

    }
}
