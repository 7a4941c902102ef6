/*
 * Holds the state of one pooled overhead display: the cloned UI object, the name, force, VIP,
 * school, wuxun and title widgets, and flags recording which widgets carry content. HeadsDisplay
 * fills these fields when it builds its pools, and it rewrites them as owners claim and release
 * the slot. The Has* flags and TitleNum are kept apart from each widget's enabled state.
 * HeadInfoShowModeChange relies on this to hide everything but the name and later re-enable only
 * the widgets that have content. Show caches the visibility it last applied, so a repeated call
 * with the same value does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class HeadsDisplay
{
    public class HeadInfo
    {
        public GameObject mSubObj;
        private Transform _mSubObjTransform;
        /// <summary>
        /// Reads mSubObj.transform on first access and caches it. mSubObj must be assigned before
        /// the first read, and assigning a different mSubObj later does not refresh the cached
        /// transform.
        /// </summary>
        public Transform mSubObjTransform
        {
            get
            {
                if (_mSubObjTransform == null)
                {
                    _mSubObjTransform = mSubObj.transform;
                }
                return _mSubObjTransform;
            }
        }

        //name
        public UILabel mLabelName;
        public string mName;

        /// <summary>
        /// Write-once: the setter stores a value only while the backing field still equals
        /// string.Empty. After the first non-empty assignment, such as "headtext 3" from the pool
        /// builder, later assignments are silently ignored.
        /// </summary>
        public string SaveName
        {
            get { return _saveName; }
            set
            {
                if (_saveName == string.Empty)
                {
                    _saveName = value;
                }
            }
        }

        /// <summary>
        /// Asks each present widget to recompute its layout anchors after its content or position
        /// has changed, skipping null widgets. The loop walks every entry in mTitleIcons, not only
        /// the first TitleNum.
        /// </summary>
        public void UpdateAnchors()
        {
            if (mForceIcon != null)
            {
                mForceIcon.UpdateAnchors();
            }
    
            if(mVipLevel != null)
            {
                mVipLevel.UpdateAnchors();
            }

            if (mVipLevel != null)
            {
                mVipLevel.UpdateAnchors();
            }

            if (mLabelWuxun != null)
            {
                mLabelWuxun.UpdateAnchors();
            }

            for (int i = 0; i < mTitleIcons.Count; i++)
            {
                if (mTitleIcons[i] != null)
                {
                    mTitleIcons[i].UpdateAnchors();
                }
            }
        }

        /// <summary>
        /// Puts the school label at y = SchoolY (24) when flag is true and at y = NoSchoolY (0)
        /// otherwise, and records the same flag in HasSchool.
        /// </summary>
        public void SetSchoolPosition(bool flag)
        {
            if (flag)
            {
                mLabelSchool.transform.localPosition = new Vector3(0, SchoolY, 0);
                HasSchool = true;
            }
            else
            {
                mLabelSchool.transform.localPosition = new Vector3(0, NoSchoolY, 0);
                HasSchool = false;
            }

        }
        /// <summary>
        /// Puts the force icon at x = ForceX (-41) when flag is true and at x = noForceX (0)
        /// otherwise, and records the flag in HasForce.
        /// </summary>
        public void SetForcePosition(bool flag)
        {
            if (flag)
            {
                mForceIcon.transform.localPosition = new Vector3(ForceX, 0, 0);
                HasForce = true;
            }
            else
            {
                mForceIcon.transform.localPosition = new Vector3(noForceX, 0, 0);
                HasForce = false;
            }
        }

        //force icon
        public UISprite mForceIcon;
        public bool HasForce = false;
        /// <summary>
        /// These offsets are static and shared by every HeadInfo, so changing one moves the icon of
        /// every head on that head's next SetForcePosition or SetSchoolPosition call.
        /// </summary>
        public static int ForceX = -41;
        public static int noForceX = 0;

        //vip icon
        public UISprite mVipIcon;
        public bool HasVipIcon = false;

        //viplevel icon
        public UISprite mVipLevel;
        public bool HasVipLevel = false;

        //school
        public UILabel mLabelSchool;
        public string mSchool;
        public uint clanid;
        public bool HasSchool = false;
        public static int NoSchoolY = 0;
        public static int SchoolY = 24;

        //wuxun
        public UILabel mLabelWuxun;
        public bool haswuxun = false;
        public string mwuxun;

        //titles
        public int TitleNum = 0;
        /// <summary>
        /// HeadsDisplay appends title1 to title5 in order, so index 0 is title1.
        /// </summary>
        public List<UISprite> mTitleIcons;

        public HeadInfo()
        {
            mTitleIcons = new List<UISprite>(5);
        }


        public Transform mOwner;

        /// <summary>
        /// Id of the pending FrameTimerHeap timer that hides the speech bubble; 0 means none is
        /// pending.
        /// </summary>
        public uint disableTalkTimer = 0;
        public UISprite mSpriteSpeak;
        public UILabel mLableSpeak;

        public bool isNpc = false;
        /// <summary>
        /// The early return compares against the cached isShow flag, not the object's real active
        /// state. isShow starts true, so the first Show(false) after construction really
        /// deactivates the object.
        /// </summary>
        public void Show(bool flag)
        {
            if (isShow == flag)
            {
                return;
            }
            mSubObj.SetActive(flag);
            isShow = flag;
            // For NPCs, the title icons stand 33 units lower while shown than while hidden: each
            // show moves them down and each hide back up.
            if (isNpc)
            {
                foreach (var item in mTitleIcons)
                {
                    item.transform.localPosition -= new Vector3(0f, flag ? 33f : -33f, 0);
                }
            }
        }
        /// <summary>
        /// Reads the real hierarchy state. This can differ from the cached isShow, for example
        /// while a parent object is inactive.
        /// </summary>
        public bool IsShow
        {
            get { return mSubObj.activeInHierarchy; }
        }
        private bool isShow = true;

        private string _saveName = string.Empty;

        // 信息隐藏模式切换相关
        public bool OnlyNameMode = false;
        public List<string> ownedtitles = new List<string>();

        /// <summary>
        /// With onlyName true, each widget whose Has* flag is set (or the title icons when TitleNum
        /// &gt; 0) is disabled. With onlyName false, the same widgets are re-enabled, so a widget
        /// without content stays hidden in both modes. Hiding walks every title icon, while showing
        /// walks only the first TitleNum icons. TitleNum must therefore stay at or below
        /// mTitleIcons.Count (5), or the indexer throws; for example TitleNum 2 re-enables title1
        /// and title2 only.
        /// </summary>
        public void HeadInfoShowModeChange(bool onlyName)
        {
            OnlyNameMode = onlyName;
            if (onlyName)
            {
                if (HasForce)
                {
                    mForceIcon.enabled = false;
                }
                if (HasVipIcon)
                {
                    mVipIcon.enabled = false;
                }
                if (HasVipLevel)
                {
                    mVipLevel.enabled = false;
                }
                if (HasSchool)
                {
                    mLabelSchool.enabled = false;
                }
                if (haswuxun)
                {
                    mLabelWuxun.enabled = false;
                }
                if (TitleNum > 0)
                {
                    for (int i = 0; i < mTitleIcons.Count; i++)
                    {
                        mTitleIcons[i].enabled = false;
                    }
                }
            }
            else
            {
                if (HasForce)
                {
                    mForceIcon.enabled = true;
                }
                if (HasVipIcon)
                {
                    mVipIcon.enabled = true;
                }
                if (HasVipLevel)
                {
                    mVipLevel.enabled = true;
                }
                if (HasSchool)
                {
                    mLabelSchool.enabled = true;
                }
                if (haswuxun)
                {
                    mLabelWuxun.enabled = true;
                }
                if (TitleNum > 0)
                {
                    for (int i = 0; i < TitleNum; i++)
                    {
                        mTitleIcons[i].enabled = true;
                    }
                }
            }

        }
    }
}
