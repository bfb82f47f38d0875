/*
 * Shared helpers for rows that show another user: head image, gender icon, labels, grade stars,
 * buttons and a follow button. Widgets are found by child name through a per-row cache, and the
 * head, grade and follow helpers build their wrapper on the first call and reuse it, so later
 * calls keep the widgets named the first time. Pid is set by the head helpers and read later by
 * UpdateHead and the profile button.
 */
using UnityEngine;

using System.Collections.Generic;
using DORVOZA.Common;
public class UserItemView : ItemView
{
        public ulong Pid { get; protected set; }

        private HeadItem headItem;
        private GradeItem gradeItem;
        private AddFollowButton addFollowButton;

        /// <summary>
        /// Shows the default head for the pid; SetRealHead below loads the player's actual head
        /// instead.
        /// </summary>
        protected void SetHead(ulong pid, string spHeadName, string texHeadName)
    {
        Pid = pid;
        if (headItem == null)
        {
            headItem = new HeadItem(GetComponentWithCache<UISprite>(spHeadName), GetComponentWithCache<UITexture>(texHeadName));
        }

        headItem.SetDefaultHead(pid);
    }

        protected void SetRealHead(ulong pid, string spHeadName, string texHeadName)
    {
        Pid = pid;
        if (headItem == null)
        {
            headItem = new HeadItem(GetComponentWithCache<UISprite>(spHeadName), GetComponentWithCache<UITexture>(texHeadName));
        }

        headItem.SetData(pid, false);
    }

        /// <summary>
        /// Needs SetHead or SetRealHead to have run first, because headItem is only created there.
        /// </summary>
        public void UpdateHead(string headUrl)
    {
        headItem.SetData(Pid, headUrl, false);
    }

        protected void SetGender(byte gender, string goName)
    {
        var goSpriteGender = GetComponentWithCache<UISprite>(goName);
        // Gender 1 shows the boy icon; any other value shows the girl icon.
        if (gender == 1)
            goSpriteGender.spriteName = @"icon_boy";
        else
            goSpriteGender.spriteName = @"icon_girl";
    }

        protected void SetText(string content, string labelName)
    {
        var goLabelName = GetComponentWithCache<UILabel>(labelName);
        goLabelName.text = content;
    }

        protected void SetGrade(int star, string gradeTransName)
    {
        if (gradeItem == null)
        {
            gradeItem = new GradeItem(FindTransform(gradeTransName));
        }

        gradeItem.SetGradeStar(star);
    }

        protected void SetGradeSimple(int star, string gradeSpriteName, string gradeLabel)
    {
        GradeItem.SetSimple(star, GetComponentWithCache<UISprite>(gradeSpriteName), GetComponentWithCache<UILabel>(gradeLabel));
    }


        protected void InitButton(string btnName, UIWidgetContainer.VoidDelegate onClick)
    {
        var goClickButton = GetComponentWithCache<Button>(btnName);
        goClickButton.onClick = onClick;
    }

        protected void InitPersonCenterButton(string btnName)
    {
        // Pid is read when the button is clicked, not when it is wired, so a later pid change is
        // used.
        InitButton(btnName, go =>
            {
                Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(Pid, true, true);
            });
    }

        protected void SetFollowButton(string buttonName, ulong pid)
    {
        if (addFollowButton == null)
        {
            addFollowButton = new AddFollowButton(FindComponent<Button>(buttonName), pid);
        }

        // The pid given to the constructor is used only the first time; later calls change it
        // through SetId.
        addFollowButton.SetId(pid);
    }


    Dictionary<string, Component> components = new Dictionary<string, Component>();
        /// <summary>
        /// The cache key is the name alone, so asking for the same name with another type returns
        /// null from the cast, and a failed first lookup stays cached.
        /// </summary>
        protected T GetComponentWithCache<T>(string name) where T : Component
    {
        if (!components.ContainsKey(name))
        {
            components.Add(name, FindComponent<T>(name));
            return components[name] as T;
        }
        return components[name] as T;
    }

}
