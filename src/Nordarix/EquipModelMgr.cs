/*
 * Keeps a character's visible equipment in step with its equipped items. SetEntityScript binds the
 * owning BaseController and CharacterGene, then RefreshEquips feeds each equipped item id back
 * through the controller's AddShowEquip. AddWeapon, AddCloth and RemoveWeaponAndCloth turn an item
 * id into a model id and bind point from config. ChangeEquipPart, ChangeBodyCloth and their Remove
 * counterparts then update CharacterGene and record what is attached in equipsModelCache,
 * currentClothId and currentWingId. Weapon effects are chosen from career, strengthening level and
 * an addition kind, then loaded by a coroutine hosted on GameManager.assetBundleNew; the effect
 * name fields let a late load tell whether it is still wanted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;
namespace Nordarix
{
    public class EquipModelMgr
    {
        /// <summary>
        /// Owning controller; null until SetEntityScript runs and again after Destroy. Most model
        /// and config paths check it before use.
        /// </summary>
        BaseController inst;
        /// <summary>
        /// Does the actual part loading and destruction. SetEntityScript fills it from the
        /// controller only when it is unset, so a gene assigned beforehand is kept.
        /// </summary>
        public CharacterGene characterGene;
        /// <summary>
        /// Animator found under the loaded wing; cleared when the wing is replaced or on Destroy,
        /// and driven by SetMoveSpeed.
        /// </summary>
        public Animator wingAnimator;
        /// <summary>
        /// Bind point name to the model id last requested there. A value of 0 means the slot was
        /// emptied; RemoveEquipPart keeps the key and writes 0 instead of removing it.
        /// </summary>
        Dictionary<string, int> equipsModelCache = new Dictionary<string, int>();
        /// <summary>
        /// Model id of the worn body cloth, 0 when none; ChangeBodyCloth ignores repeats of it and
        /// RemoveBodyCloth acts only on it.
        /// </summary>
        int currentClothId;
        /// <summary>
        /// Model id of the wing on "Bip001 Spine1", 0 when none. WingModelLoadReady compares a
        /// finished load against it to drop wings replaced while loading.
        /// </summary>
        int currentWingId;
        /// <summary>
        /// Instance of the strengthening effect, set by addwpneff type 1 and destroyed before a new
        /// one is requested.
        /// </summary>
        GameObject strongwpneffect;
        /// <summary>
        /// Name of the last requested strengthening effect; a finished load with any other name is
        /// destroyed instead of attached.
        /// </summary>
        public string strongeffectname;
        /// <summary>
        /// Level whose effect was last requested; AddStrongWpnEffect compares against it to skip
        /// redundant reloads.
        /// </summary>
        private int currentStrongLevel;
        /// <summary>
        /// Instance of the addition effect, set by addwpneff type 2.
        /// </summary>
        GameObject fushuspneffect;
        /// <summary>
        /// Name of the last requested addition effect, used the same way as strongeffectname.
        /// </summary>
        public string fushueffectname;
        /// <summary>
        /// Addition kind last requested; AddFushuWpnEff skips unchanged kinds unless a weapon
        /// change is signalled.
        /// </summary>
        private int currentFushuKind;
        public EquipModelMgr()
        {
        }

        /// <summary>
        /// Null input is logged and leaves existing state untouched. RefreshEquips runs at once, so
        /// the controller's type and its player or monster info must already be populated.
        /// </summary>
        public void SetEntityScript(BaseController es)
        {
            if (es == null)
            {
                Debug.LogError("es is null");
                return;
            }
            inst = es;
            if (characterGene == null)
            {
                characterGene = es.characterGene;
            }
            RefreshEquips();
        }

        /// <summary>
        /// Chooses the equipment source by controller type: the local player's character info, the
        /// remote player's info or the monster show info. Other types add nothing. Each item goes
        /// through inst.AddShowEquip with false as the second argument.
        /// </summary>
        public void RefreshEquips()
        {
            if (inst.ObType == ObjectType.MajorCharacter)
            {
                List<EquipInfo> list = PlayerManager.characterInfo.eqp;
                // A missing list on the local player means there is nothing to show yet.
                if (list == null)
                {
                    return;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    inst.AddShowEquip(list[i].tpid, false);
                }
            }
            else if (inst.ObType == ObjectType.RemoteCharacter)
            {
                List<EquipInfo> list2 = inst.components.attr.RemotePlayerInfo.eqp;
                for (int j = 0; j < list2.Count; j++)
                {
                    inst.AddShowEquip(list2[j].tpid, false);
                }
            }
            else if (inst.ObType == ObjectType.Monster || inst.ObType == ObjectType.Boss)
            {
                // Monsters may lack show info or an equipment list; either leaves the model as it
                // is.
                if (inst.components.attr.monsterInfo.showinfo != null && inst.components.attr.monsterInfo.showinfo.eqp != null)
                {
                    List<uint> list3 = inst.components.attr.monsterInfo.showinfo.eqp;
                    for (int k = 0; k < list3.Count; k++)
                    {
                        inst.AddShowEquip(list3[k], false);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the item currently worn at a slot may be swapped out. Fashion requests
        /// always pass; otherwise an id found in the config's cloak equ list (position 6) or cloak
        /// coat list (position 3) blocks the swap. Callers in this class pass only 3 or 6.
        /// </summary>
        public bool CanReplaceEquip(uint currentid, int pos, bool isFashion)
        {
            List<uint> equpAvatarlist = null;
            if (pos == 6)
            {
                equpAvatarlist = LoadConfigManager.clientGeneralConfig.getCloakEquAvatarList();
            }
            else if (pos == 3)
            {
                equpAvatarlist = LoadConfigManager.clientGeneralConfig.getCloakCoatAvatarList();
            }
            if (isFashion)
            {
                return true;
            }
            else if (equpAvatarlist.Contains(currentid))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles only items whose slot is 6; others return silently. A fashioPos overrides the
        /// configured slot and makes tpid itself the model id instead of the config avatar.
        /// Example: fashioPos 6 with tpid 5001 loads model 5001 at that model's bind point.
        /// </summary>
        public void AddWeapon(uint tpid, bool isFashion = false, int fashioPos = -1)
        {
            int pos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);
            // Without a configured slot, the item can only be shown through an explicit fashioPos.
            if (pos == -1 && fashioPos == -1)
            {
                return;
            }
            if (fashioPos != -1)
            {
                pos = fashioPos;
            }
            if (pos == 6)
            {
                int equpAvatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid);
                if (equpAvatar == -1 && fashioPos == -1)
                {
                    return;
                }
                if (fashioPos != -1)
                {
                    equpAvatar = (int)tpid;
                }
                // Nothing is attached until the controller has a core model.
                if (inst != null && inst.CoreModel != null)
                {
                    // The model template supplies the bind point the part is attached to.
                    BaseModelTemplate model = SystemManager.database.GetModle((int)equpAvatar);
                    if (model == null)
                    {
                        return;
                    }
                    // isWpn true makes ChangeEquipPart first check the currently attached model
                    // against the position 6 list.
                    ChangeEquipPart(model.bindPoint, equpAvatar, isFashion, true);
                }
            }
        }

       
        /// <summary>
        /// Resolves ids the same way as AddWeapon but for slot 3, ending in ChangeBodyCloth rather
        /// than ChangeEquipPart.
        /// </summary>
        public void AddCloth(uint tpid, bool isFashion = false, int fashioPos = -1)
        {
            int pos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);
            if (pos == -1 && fashioPos == -1)
            {
                return;
            }
            if (fashioPos != -1)
            {
                pos = fashioPos;
            }
            if (pos == 3)
            {
                int equpAvatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid);
                if (equpAvatar == -1 && fashioPos == -1)
                {
                    return;
                }
                if (fashioPos != -1)
                {
                    equpAvatar = (int)tpid;
                }
                if (inst != null && inst.CoreModel != null)
                {
                    BaseModelTemplate model = SystemManager.database.GetModle((int)equpAvatar);
                    // When no template exists for the id, a monster-specific id is tried by
                    // appending the monster's carr digits: avatar 1001 with carr 2 becomes 10012.
                    // The composed id is not looked up again before use.
                    if (model == null)
                    {
                        string modelstr = equpAvatar.ToString();
                        if (inst.components != null && inst.components.attr != null && inst.components.attr.monsterInfo != null && inst.components.attr.monsterInfo.showinfo != null)
                        {
                            modelstr += inst.components.attr.monsterInfo.showinfo.carr.ToString();
                            // If the composed string does not fit in an int, TryParse sets
                            // equpAvatar to 0.
                            int.TryParse(modelstr, out equpAvatar);
                        }
                    }
                    // Also reached when the template is missing and the controller has no monster
                    // info; the unmodified id is then used.
                    ChangeBodyCloth((int)equpAvatar, isFashion);
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="fashioPos">-1 means get from config,set tpid</param>
        public void RemoveWeaponAndCloth(uint tpid, int fashioPos = -1)
        {
            // There is no early exit for an unconfigured slot; with slot -1 and no fashioPos
            // neither branch below runs.
            int pos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);
            if (fashioPos != -1)
            {
                pos = fashioPos;
            }
            // Mirrors AddWeapon's id resolution so the same bind point and model id are found;
            // RemoveEquipPart acts only when they match the cache.
            if (pos == 6)
            {
                int equpAvatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid);
                if (fashioPos != -1)
                {
                    equpAvatar = (int)tpid;
                }
                if (inst != null && inst.CoreModel != null)
                {
                    BaseModelTemplate model = SystemManager.database.GetModle((int)equpAvatar);
                    if (model == null)
                    {
                        // Returns from the whole method, not just this branch.
                        return;
                    }
                    RemoveEquipPart(model.bindPoint, equpAvatar);
                }
            }
            // Mirrors AddCloth, including the carr suffix fallback, so RemoveBodyCloth receives
            // the same id ChangeBodyCloth stored.
            if (pos == 3)
            {
                int equpAvatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid);
                if (fashioPos != -1)
                {
                    equpAvatar = (int)tpid;
                }
                if (inst != null && inst.CoreModel != null)
                {
                    if (SystemManager.database.GetModle((int)equpAvatar) == null)
                    {
                        string modelstr = equpAvatar.ToString();
                        if (inst.components != null && inst.components.attr != null && inst.components.attr.monsterInfo != null && inst.components.attr.monsterInfo.showinfo != null)
                        {
                            modelstr += inst.components.attr.monsterInfo.showinfo.carr.ToString();
                            int.TryParse(modelstr, out equpAvatar);
                        }
                    }
                    RemoveBodyCloth((int)equpAvatar);
                }
            }
        }

        /// <summary>
        /// Drops references and the bind point cache. currentClothId, currentWingId and the effect
        /// fields keep their values, and no scene objects are destroyed here.
        /// </summary>
        public void Destroy()
        {
            equipsModelCache.Clear();
            inst = null;
            characterGene = null;
            wingAnimator = null;
        }
        /// <summary>
        /// Swaps the body cloth, then syncs related equipment: a cloth whose player model names a
        /// relatedEquip also attaches that model at its bind point, while a cloth without one
        /// removes any current wing.
        /// </summary>
        public void ChangeBodyCloth(int clothid, bool isfashion)
        {
            if (currentClothId == clothid)
            {
                return;
            }
            // Checks the cloth being replaced, not the new one: a non-fashion change is refused
            // while the worn cloth is on the cloak coat list.
            if (!CanReplaceEquip((uint)currentClothId, 3, isfashion))
            {
                return;
            }

            // Recorded before the model data lookup, so a cloth without PlayerAndEquipModel data
            // still counts as worn.
            currentClothId = clothid;
            characterGene.ChangeBodyCloth(clothid, false);

            PlayerAndEquipModel modeldata = SystemManager.database.GetPlayerModel(clothid);
            if (modeldata == null)
            {
                return;
            }
            if (modeldata.relatedEquip != 0)
            {
                PlayerAndEquipModel equipData = SystemManager.database.GetPlayerModel(modeldata.relatedEquip);
                if (equipData == null)
                {
                    return;

                }
                // isWpn false skips the position 6 replacement check for the related part.
                ChangeEquipPart(equipData.bindPoint, modeldata.relatedEquip, false,false);
            }
            else if (currentWingId != 0)
            {
                // Passing currentWingId lets RemoveEquipPart match, provided the cache still holds
                // that wing at the spine.
                RemoveEquipPart("Bip001 Spine1", currentWingId);
            }
        }

        /// <summary>
        /// Removes only the cloth currently worn; any other id is ignored. Its related equipment is
        /// removed too, while a wing removed earlier by ChangeBodyCloth is not restored.
        /// </summary>
        public void RemoveBodyCloth(int clothid)
        {
            if (currentClothId != clothid)
            {
                return;
            }
            currentClothId = 0;
            characterGene.RemoveBodyCloth(clothid);
            PlayerAndEquipModel modeldata2 = SystemManager.database.GetPlayerModel(clothid);
            if (modeldata2 == null)
            {
                return;
            }
            if (modeldata2.relatedEquip != 0)
            {
                PlayerAndEquipModel equipData = SystemManager.database.GetPlayerModel(modeldata2.relatedEquip);
                if (equipData == null)
                {
                    return;
                }
                RemoveEquipPart(equipData.bindPoint, modeldata2.relatedEquip);
            }
        }

        /// <summary>
        /// Looks up a color by job and head color kind and writes it to _PartColor on each cached
        /// skinned mesh renderer's material. Config channels run 0 to 255 and are divided by 255,
        /// so 128 becomes about 0.502.
        /// </summary>
        public void ChangeHeadColor(int job, int headColorKind)
        {
            HeadColorConifg headConfig = SystemManager.database.GetHeadColor(job, headColorKind);
            if (headConfig == null)
            {
                return;
            }
            if (inst != null && inst.cacheModelInfo != null)
            {
                for (int i = 0; i < inst.cacheModelInfo.skinnedMeshRenders.Length; i++)
                {
                    // Errors are caught per renderer, so one failure does not stop the rest.
                    try
                    {
                        // sharedMaterial is edited directly, so every renderer using the same
                        // material asset shows the change.
                        Material headMat = inst.cacheModelInfo.skinnedMeshRenders[i].sharedMaterial;
                        if (headMat != null)
                        {
                            headMat.SetColor("_PartColor", new Color(headConfig.Color_r / 255f, headConfig.Color_g / 255f, headConfig.Color_b / 255f, headConfig.Color_alpha / 255f));
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError("change headclor error" + e);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the cache holds exactly modelid at bindpoint, so removing an item that
        /// was since replaced leaves the newer part alone.
        /// </summary>
        public void RemoveEquipPart(string bindpoint, int modelid)
        {
            int outValue;
            if (equipsModelCache.TryGetValue(bindpoint, out outValue) == false)
            {
                return;
            }

            if (outValue != modelid)
            {
                return;
            }

            // The cache is cleared before the CharacterGene check, so the slot counts as empty
            // even if nothing could be destroyed.
            equipsModelCache[bindpoint] = 0;
            if (characterGene == null || characterGene.partBindTransform == null)
            {
                return;
            }
            // Non-wing parts are destroyed by bind point alone. The wing needs its bundle name
            // from the player model data, and currentWingId is reset even when that data is
            // missing.
            if (bindpoint != "Bip001 Spine1")
            {
                characterGene.DestroyPartObject(bindpoint, null);
            }
            else
            {
                currentWingId = 0;
                PlayerAndEquipModel model = SystemManager.database.GetPlayerModel(modelid);
                if (model != null)
                {
                    characterGene.DestroyPartObject(bindpoint, model.bundlelName);
                }
            }
        }

        /// <summary>
        /// Records modelid for bindpoint and asks CharacterGene to load it with a bind point
        /// specific completion callback. A modelid of 0 only clears the slot and, on the wing bind
        /// point, destroys the current wing.
        /// </summary>
        public void ChangeEquipPart(string bindpoint, int modelid, bool isfashion = false, bool isWpn = true)
        {
            int outValue;
            // When the key is missing TryGetValue leaves outValue at 0, so the replacement check
            // below tests id 0.
            if (equipsModelCache.TryGetValue(bindpoint, out outValue))
            {
                // Re-requesting the same non-zero model does nothing; 0 is let through so an empty
                // request still runs the wing cleanup.
                if (outValue == modelid && modelid != 0)
                {
                    return;
                }
            }

            // Weapons are refused when the model now attached is on the cloak equ list and the
            // request is not fashion.
            if (isWpn && !CanReplaceEquip((uint)outValue, 6, isfashion))
            {
                return;
            }

            equipsModelCache[bindpoint] = modelid;
            // The old wing is destroyed before the new one loads; currentWingId still names the
            // old wing here because it is updated only after the new request.
            if (bindpoint == "Bip001 Spine1" && currentWingId != 0)
            {
                PlayerAndEquipModel model2 = SystemManager.database.GetPlayerModel(currentWingId);
                if (model2 != null)
                {
                    characterGene.DestroyPartObject(bindpoint, model2.bundlelName);
                    wingAnimator = null;
                }
            }
            if (modelid == 0)
            {
                return;
            }
            // The wing load reports to WingModelLoadReady, which discards it if currentWingId has
            // changed in the meantime.
            if (bindpoint == "Bip001 Spine1")
            {
                characterGene.ChangePart(modelid, false, this.WingModelLoadReady, false);
                currentWingId = modelid;
            }
            else if (bindpoint == "addon_righthand")
            {
                // Right hand parts get a callback that does nothing.
                characterGene.ChangePart(modelid, false, (modelid2, obj, bindname) => { }, true);
            }
            else
            {
                characterGene.ChangePart(modelid, false, this.OtherEquipModelLoadReady, true);
            }
        }

        /// <summary>
        /// Reapplies weapon effects as a weapon change, passing the loaded model's transform; null
        /// models are ignored.
        /// </summary>
        void WeaponModelLoadReady(GameObject weaponModel)
        {
            if (weaponModel == null)
            {
                return;
            }
            RefreshWpnEff(true, weaponModel.transform);
        }

        /// <summary>
        /// Completion callback for parts other than wings and the right hand; it only validates its
        /// arguments.
        /// </summary>
        void OtherEquipModelLoadReady(int modelid, GameObject obj, string bindPoint)
        {
            if (obj == null || obj.transform == null)
            {
                return;
            }

            if (inst == null)
            {
                return;
            }
        }

        /// <summary>
        /// Handles a finished wing load. A load for an id other than currentWingId is stale and
        /// destroyed; otherwise the wing is activated and its Animator kept for SetMoveSpeed.
        /// </summary>
        void WingModelLoadReady(int modelid, GameObject obj, string bindPoint)
        {
            if (obj == null || obj.transform == null)
            {
                return;
            }

            if (inst == null)
            {
                return;
            }

            if (currentWingId != modelid)
            {
                UnityEngine.Object.Destroy(obj);
                return;
            }

            Transform trans = obj.transform;
            if (trans != null)
            {
                trans.gameObject.SetActive(true);
                wingAnimator = trans.GetComponentInChildren<Animator>();
                // Without the controller's components or equipment bind data the new wing is
                // destroyed.
                if (inst == null || inst.components == null || inst.cacheModelInfo == null || inst.cacheModelInfo.equipBindTransform == null)
                {
                    UnityEngine.Object.Destroy(obj);
                    return;
                }
            }
            else
            {
                Debug.LogWarning("normal model child is not find. " + modelid + obj.name);
            }
        }

        #region other method

        /// <summary>
        /// Only the wing animator receives the speed, through its Speed float parameter, and only
        /// while active and enabled.
        /// </summary>
        public void SetMoveSpeed(float speed)
        {
            if (wingAnimator != null && wingAnimator.isActiveAndEnabled)
            {
                wingAnimator.SetFloat("Speed", speed);
            }
        }
        /// <summary>
        /// Without a CharacterGene only the first cached skinned mesh renderer is toggled.
        /// </summary>
        public void Hide()
        {
            if (characterGene != null)
            {
                characterGene.Show(false);
            }
            else
            {
                inst.cacheModelInfo.skinnedMeshRenders[0].enabled = false;
            }
        }

        /// <summary>
        /// Same fallback as Hide: only the first cached skinned mesh renderer is re-enabled.
        /// </summary>
        public void Show()
        {
            if (characterGene != null)
            {
                characterGene.Show(true);
            }
            else
            {
                inst.cacheModelInfo.skinnedMeshRenders[0].enabled = true;
            }
        }

        /// <summary>
        /// Hides the whole part objects at the arm and both hand bind points; the spine wing is not
        /// touched. ShowEquips reverses it.
        /// </summary>
        public void HideEquips()
        {
            characterGene.ShowPart("addon_arm", false);
            characterGene.ShowPart("addon_lefthand", false);
            characterGene.ShowPart("addon_righthand", false);
        }

        /// <summary>
        /// Toggles the children of the part at bindpoint rather than the part itself.
        /// </summary>
        public void HideOrShowEquip(string bindpoint,bool isShow)
        {
            characterGene.ShowPartChild(bindpoint, isShow);
        }

        public void ShowEquips()
        {
            characterGene.ShowPart("addon_arm", true);
            characterGene.ShowPart("addon_lefthand", true);
            characterGene.ShowPart("addon_righthand", true);
        }

        /// <summary>
        /// Collects career, strengthening level and addition kind for the controller's type and
        /// passes them to both effect methods. If the controller or its attribute chain is missing,
        /// all three stay 0 and the effect methods still run with those zeros.
        /// </summary>
        public void RefreshWpnEff(bool isChangeWeapon, Transform weapon)
        {

            int carr = 0;
            int level = 0;
            int fushukind = 0;
            if (inst != null && inst.components != null && inst.components.attr != null && inst.components.attr.mBaseAttrib != null)
            {
                if (inst.ObType == ObjectType.MajorCharacter)
                {
                    carr = PlayerManager.characterInfo.carr;
                    if (PlayerManager.bagPacks != null && PlayerManager.bagPacks.EquipmentPackIndexs != null)
                    {
                        // Level is the highest flvl among entries visited, and the loop stops at
                        // the entry whose tpid matches the right hand weapon. Example: flvl 3,
                        // then the weapon at flvl 5, then flvl 9 gives level 5.
                        foreach (var wpn in PlayerManager.bagPacks.EquipmentPackIndexs)
                        {
                            level = wpn.Value.info.flvl > level ? (int)wpn.Value.info.flvl : level;
                            if ((int)wpn.Value.info.tpid == PlayerManager.characterInfo.weapon_right_)
                            {
                                if (wpn.Value.info.addition_att != null)
                                {
                                    // The weapon's addition att_id becomes the effect kind;
                                    // without an addition the kind stays 0.
                                    fushukind = (int)wpn.Value.info.addition_att.att_id;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (inst.ObType == ObjectType.RemoteCharacter)
                {
                    if (inst.components.attr.RemotePlayerInfo == null)
                    {
                        return;
                    }
                    carr = (int)inst.components.attr.RemotePlayerInfo.carr;
                    List<EquipInfo> equios = inst.components.attr.RemotePlayerInfo.eqp;
                    // Same scheme for remote players, with the first slot 6 item taken as the
                    // weapon.
                    for (int i = 0; i < equios.Count; i++)
                    {
                        level = (int)(equios[i].flvl > level ? equios[i].flvl : (uint)level);
                        int pos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(equios[i].tpid);
                        if (pos == 6)
                        {
                            if (equios[i].addition_att != null)
                            {
                                fushukind = (int)equios[i].addition_att.att_id;
                            }
                            break;
                        }
                    }
                }
                else if (inst.ObType == ObjectType.Monster || inst.ObType == ObjectType.Boss)
                {
                    if (inst.components.attr.monsterTemplate == null)
                    {
                        return;
                    }
                    // Monsters take all three values directly from their template.
                    Monster monster = inst.components.attr.monsterTemplate;
                    carr = monster.monCarr;
                    fushukind = monster.fushukind;
                    level = monster.wpnstronglevel;
                }
            }

            AddStrongWpnEffect(carr, level, isChangeWeapon, weapon);
            AddFushuWpnEff(carr, fushukind, isChangeWeapon, weapon);
        }

        /// <summary>
        /// Replaces the strengthening effect on the effect_righthand bind parent. Without a weapon
        /// change the request is skipped only when an effect exists at the same level; with a
        /// weapon change it is skipped whenever the level is unchanged.
        /// </summary>
        public void AddStrongWpnEffect(int carr, int level, bool ischangeweapon, Transform weapon = null)
        {
            if (ischangeweapon == false)
            {
                if ((strongwpneffect != null) && ((currentStrongLevel == level)))
                {
                    return;
                }
            }
            else
            {
                if (currentStrongLevel == level)
                {
                    return;
                }
            }

            // The level is stored and the old effect destroyed before the name lookup, so a level
            // with no configured effect clears the current one.
            currentStrongLevel = level;

            if (strongwpneffect != null)
            {
                UnityEngine.Object.Destroy(strongwpneffect);
            }

            string effname = LoadConfigManager.clientGeneralConfig.GetStrongWpnEff(carr, level);
            if (string.IsNullOrEmpty(effname))
            {
                return;
            }

            // The weapon argument is discarded; the parent always comes from the controller's bind
            // data.
            weapon = null;
            if (inst != null && inst.components != null && inst.components.equipModelMgr != null && inst.cacheModelInfo.equipBindTransform != null)
            {
                weapon = inst.cacheModelInfo.equipBindTransform.GetBindParent("effect_righthand");
            }

            if (weapon == null)
            {
                Debug.LogError("weapon  ==  null");
                return;
            }

            // Set before the coroutine starts so addwpneff can tell whether its result is still
            // the latest request.
            strongeffectname = effname;

            // The coroutine runs on GameManager.assetBundleNew because this class is not a
            // MonoBehaviour.
            GameManager.assetBundleNew.StartCoroutine(addwpneff(weapon, effname, 1));
        }

        /// <summary>
        /// Replaces the addition effect. It is skipped only when the kind is unchanged and no
        /// weapon change is signalled. It attaches to the given weapon transform or, when none is
        /// given, to the first child of the addon_lefthand bind parent.
        /// </summary>
        public void AddFushuWpnEff(int carr, int Kind, bool ischangeweapon, Transform weapon = null)
        {
            if (ischangeweapon == false && currentFushuKind == Kind)
            {
                return;
            }

            currentFushuKind = Kind;
            if (fushuspneffect != null)
            {
                UnityEngine.Object.Destroy(fushuspneffect);
            }

            string effname = LoadConfigManager.clientGeneralConfig.GetfushuWpnEff(carr, Kind);
            if (string.IsNullOrEmpty(effname))
            {
                return;
            }

            Transform lefthand = null;
            if (weapon == null)
            {
                if (inst != null && inst.components != null && inst.components.equipModelMgr != null && inst.cacheModelInfo.equipBindTransform != null)
                {
                    lefthand = inst.cacheModelInfo.equipBindTransform.GetBindParent("addon_lefthand");
                    if (lefthand.childCount > 0)
                    {
                        weapon = lefthand.GetChild(0);
                    }
                }
            }
            if (weapon == null)
            {
                Debug.LogError("weapon  ==  null");
                return;
            }

            fushueffectname = effname;
            GameManager.assetBundleNew.StartCoroutine(addwpneff(weapon, effname, 2));
        }

        /// <summary>
        /// Loads the particle through the asset bundle manager, polling IsDone once per frame, then
        /// parents it with zero local rotation and position and unit scale. type 1 stores it as the
        /// strengthening effect and type 2 as the addition effect; a result whose name no longer
        /// matches the latest request of its type is destroyed.
        /// </summary>
        IEnumerator addwpneff(Transform parent, string effname, int type)
        {
            if (parent == null || string.IsNullOrEmpty(effname))
            {
                yield break;
            }
            ABLoadInfo ab = GameManager.assetBundleNew.CreatParticleAB(effname, false, true, false);
            while (ab.IsDone == false)
            {
                yield return null;
            }
            if (ab.objInst == null)
            {
                yield break;
            }
            GameObject particleobj = ab.objInst as GameObject;
            if (particleobj == null)
            {
                yield break;
            }
            // Rechecked after waiting; Unity's null comparison is also true when the parent was
            // destroyed during the load.
            if (parent == null)
            {
                UnityEngine.Object.Destroy(particleobj);
                yield break;
            }
            // Example: a load still in flight when a later request sets a different
            // strongeffectname is destroyed here instead of attached.
            if (type == 1)
            {
                if (effname.Equals(strongeffectname))
                {
                    strongwpneffect = particleobj;
                }
                else
                {
                    UnityEngine.Object.Destroy(particleobj);
                    yield break;
                }
            }
            else if (type == 2)
            {
                if (effname.Equals(fushueffectname))
                {
                    fushuspneffect = particleobj;
                }
                else
                {
                    UnityEngine.Object.Destroy(particleobj);
                    yield break;
                }
            }
            particleobj.transform.SetParent(parent);
            particleobj.transform.localEulerAngles = Vector3.zero;
            particleobj.transform.localPosition = Vector3.zero;
            particleobj.transform.localScale = Vector3.one;
            if (particleobj.activeSelf == false)
            {
                particleobj.SetActive(true);
            }
        }
        #endregion

        #region MajorCharacter

        /// <summary>
        /// Loads the named model through CharacterGene's name based ChangePart and hands endAction
        /// to it; an empty name does nothing.
        /// </summary>
        public void AddFlySwing(string modelName, string bindname, System.Action endAction)
        {
            if (!string.IsNullOrEmpty(modelName))
            {
                characterGene.ChangePart(modelName, 2, false, endAction, true);
            }
        }
        #endregion

        /// <summary>
        /// Destroys every child of the spine part whose name equals modelName.
        /// </summary>
        public void DeleteFlySwing(string modelName)
        {
            string bingpoint = "Bip001 Spine1";
            GameObject surface = characterGene.GetPartObject(bingpoint);
            for (int i = 0; i < surface.transform.childCount; ++i)
            {
                if (surface.transform.GetChild(i).name == modelName)
                {
                    // DestroyImmediate removes the child at once and shifts later siblings down,
                    // so i is stepped back to recheck the same index.
                    GameObject.DestroyImmediate(surface.transform.GetChild(i).gameObject);
                    --i;
                }
            }
        }
    }
}
