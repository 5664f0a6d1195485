/*
 * Loads per-action resource costs, rewards and durations from a tab-separated config in streaming
 * assets and answers game queries about them. Start reads the text (through WWW on Android and
 * iOS, from disk elsewhere) and hands it to ConfigParser. LoadCosts and LoadGives then turn each
 * row's name into an Act_Type_Raw key and fill three dictionaries. The public getters map an
 * ObjectType and ActionType to one of those keys through getRawActType, which builds the key's
 * name as a string, and then look the key up. The dictionaries stay unassigned until Start reaches
 * its end, so every getter depends on Start having finished.
 */
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
    {
        /// <summary>
        /// Cost per action, filled from the costs section of the config; GetStunCooldownTime also
        /// uses it as its guard.
        /// </summary>
        private Dictionary<Act_Type_Raw, ResourcesAmount> acts_costs;
        /// <summary>
        /// Reward per action, filled from the gives section; these rows contribute no durations.
        /// </summary>
        private Dictionary<Act_Type_Raw, ResourcesAmount> acts_gives;
        /// <summary>
        /// Duration per action, taken from the costs rows only, so every key here is also a key of
        /// acts_costs.
        /// </summary>
        private Dictionary<Act_Type_Raw, int> acts_time;

        /// <summary>
        /// Relative to Application.streamingAssetsPath and joined with it by Path.Combine in Start.
        /// </summary>
        private const string configPath = "Config/config.tsv";

        /// <summary>
        /// Runs as a coroutine so the mobile branch can wait on the WWW request; the code after the
        /// yield resumes on a later frame.
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
            ConfigData data = new ConfigData();
            data.costs = null;
            data.gives = null;

            string filepath = Path.Combine(Application.streamingAssetsPath, configPath);

            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!filepath.Contains("://"))
                {
                    filepath = "file://" + filepath;
                }

                WWW www = new WWW(filepath);
                yield return www;

                // The same parser handles both sources; only the way the text is obtained differs.
                data = ConfigParser.GetConfigData(www.text);
            }
            else if (File.Exists(filepath))
            {
                // On desktop and in the editor the file is read synchronously when it exists; when
                // it does not, data keeps the null costs and gives set above.
                data = ConfigParser.GetConfigData(File.ReadAllText(filepath));
            }

            // Costs load before gives, and LoadCosts also builds acts_time.
            LoadCosts(data.costs);
            LoadGives(data.gives);
        }

        //---------------------------------------- Costs -----------------------------------
        private void LoadCosts(ODActionResourcesData data)
        {
            // Fresh dictionaries are created on each load, so loading again replaces the old
            // contents instead of merging with them.
            acts_costs = new Dictionary<Act_Type_Raw, ResourcesAmount>();
            acts_time = new Dictionary<Act_Type_Raw, int>();

            data.actions_resources.ForEach(delegate (ODActionResources a) {
                // Stores the parsed enum value back on the row so InitDictionary can cast it;
                // Enum.Parse throws for a name that is not an Act_Type_Raw member, and Add throws
                // if two rows share a name.
                a.type = (int)Enum.Parse(typeof(Act_Type_Raw), a.name);
                acts_time.Add((Act_Type_Raw)a.type, a.time);
            });
            // Must come after the ForEach, which sets each row's type.
            InitDictionary(acts_costs, data);
        }

        private void LoadGives(ODActionResourcesData data)
        {
            acts_gives = new Dictionary<Act_Type_Raw, ResourcesAmount>();

            data.actions_resources.ForEach(delegate (ODActionResources a) {
                // The gives rows need the same name-to-type conversion before InitDictionary reads
                // a.type.
                a.type = (int)Enum.Parse(typeof(Act_Type_Raw), a.name);
            });
            InitDictionary(acts_gives, data);
        }

        /// <summary>
        /// Copies the eight resource and worker-kind counts of each row into a new ResourcesAmount
        /// keyed by the row's type. Clear makes the dictionary start empty even if it was handed in
        /// filled, and a duplicate type makes Add throw.
        /// </summary>
        private void InitDictionary(Dictionary<Act_Type_Raw, ResourcesAmount> dict, ODActionResourcesData data)
        {
            dict.Clear();

            foreach (ODActionResources a in data.actions_resources)
            {
                ResourcesAmount res = new ResourcesAmount();

                res.food = a.food;
                res.wood = a.wood;
                res.stone = a.stone;
                res.gem = a.gem;
                res.worker = a.worker;
                res.fireman = a.fireman;
                res.wizard = a.wizard;
                res.humorist = a.humorist;

                dict.Add((Act_Type_Raw)a.type, res);
            }
        }

        /// <summary>
        /// Builds an Act_Type_Raw member name for an object and action as a string and parses it,
        /// returning ACT_NONE when the name is not a member. Most names are a prefix, a kind and
        /// the last two characters of obj's enum name as a level suffix. For example, building a
        /// sawmill type whose name ends in 02 gives act_build_sawmill02.
        /// </summary>
        private Act_Type_Raw getRawActType(ObjectType obj, ActionType act)
        {
            string act_str = "act_";

            // Build and Upgrade share one naming path; only the garden tree tells them apart.
            if (act == ActionType.Act_Obj_Build || act == ActionType.Act_Obj_Upgrade)
            {
                #region Build/Upgrade
                act_str += "build_";

                // Branches that assign instead of append give a full fixed name. The quarry branch
                // assigns act_build_quarry, but quarries are absent from the exclusion list below,
                // so they still get the level suffix, the same result as appending.
                if (GameConsts.IsHouse(obj))
                    act_str += "worker_house";
                else if (GameConsts.IsFiremanHouse(obj))
                    act_str += "fireman_house";
                else if (GameConsts.IsWizardHouse(obj))
                    act_str += "wizard_house";
                else if (GameConsts.IsHumoristHouse(obj))
                    act_str += "humorist_house";
                else if (GameConsts.IsMill(obj))
                    act_str += "mill";
                else if (GameConsts.IsMine(obj))
                    act_str += "mine";
                else if (GameConsts.IsQuarry(obj))
                    act_str = "act_build_quarry";
                else if (GameConsts.IsSawmill(obj))
                    act_str += "sawmill";
                else if (GameConsts.IsFarm(obj))
                    act_str += "farm";
                else if (GameConsts.IsDeadTree(obj))
                    act_str = "act_restore_tree";
                else if (GameConsts.IsGardenTree(obj))
                {
                    // A garden tree is planted when built and watered when upgraded, which gives
                    // act_water_seedbed.
                    if (act == ActionType.Act_Obj_Build)
                        act_str = "act_plant_tree";
                    else if (act == ActionType.Act_Obj_Upgrade)
                        act_str = "act_water_seedbed";
                }
                else if (GameConsts.IsStoneheadge(obj))
                    act_str = "act_build_megalith";
                else if (GameConsts.IsMagicTree(obj))
                    act_str = "act_restore_big_tree";
                else if (GameConsts.IsWaterColumn(obj))
                    act_str = "act_restore_well";
                else if (GameConsts.IsBeeHives(obj))
                    act_str = "act_restore_beehive";
                else if (GameConsts.IsFishNet(obj))
                    act_str = "act_restore_fishnet";
                else if (GameConsts.IsTower(obj))
                {
                    print("act_type = act_restore_signal_tower");
                    // Matches the name the Act_Obst_Remove branch gives towers.
                    act_str = "act_restore_signal_tower";
                }
                else if (GameConsts.IsWharf(obj))
                    act_str = "act_restore_wharf";
                else if (GameConsts.IsPortal(obj))
                    act_str = "act_enable_portal";
                else if (GameConsts.IsAltar(obj))
                    act_str = "act_restore_altar";
                else if (GameConsts.IsCableway(obj))
                    act_str = "act_restore_cableway";
                else if (GameConsts.IsStatue(obj))
                    act_str = "act_restore_statue";
                else if (GameConsts.IsNewHouse(obj))
                    act_str = "act_build_new_house";
                else if (GameConsts.IsCastle(obj))
                    act_str = "act_restore_castle";
                else if (GameConsts.IsObj_Ship(obj))
                    act_str = "act_build_ship";
                else if (GameConsts.IsObj_Griffonnest(obj))
                    act_str = "act_build_griff_nest";
                else if (GameConsts.IsOldMine(obj))
                    act_str = "act_build_old_mine";

                // These two checks run after the chain and override whatever it chose, so a type
                // that also matched an earlier test still ends up with the magical tree or
                // ziggurat name.
                if (GameConsts.IsMagicalTree(obj))
                    act_str = "act_plant_magical_tree";

                if (GameConsts.IsZiggurat(obj))
                    act_str = "act_build_ziggurat";

                // Every type given a fixed name above is listed here so it keeps that name. All
                // others, including the houses, mill, mine, quarry and sawmill, get a level
                // suffix. A type added to the chain with a fixed name must also be added here.
                if (!(GameConsts.IsFarm(obj)) &&
                    !(GameConsts.IsDeadTree(obj)) &&
                    !(GameConsts.IsGardenTree(obj)) &&
                    !(GameConsts.IsStoneheadge(obj)) &&
                    !(GameConsts.IsMagicTree(obj)) &&
                    !(GameConsts.IsWaterColumn(obj)) &&
                    !(GameConsts.IsBeeHives(obj)) &&
                    !(GameConsts.IsFishNet(obj)) &&
                    !(GameConsts.IsTower(obj)) &&
                    !(GameConsts.IsWharf(obj)) &&
                    !(GameConsts.IsPortal(obj)) &&
                    !(GameConsts.IsAltar(obj)) &&
                    !(GameConsts.IsStatue(obj)) &&
                    !(GameConsts.IsCableway(obj)) &&
                    !(GameConsts.IsCastle(obj)) &&
                    !(GameConsts.IsNewHouse(obj)) &&
                    !(GameConsts.IsObj_Ship(obj)) &&
                    !(GameConsts.IsObj_Griffonnest(obj)) &&
                    !(GameConsts.IsOldMine(obj)) &&
                    !(GameConsts.IsMagicalTree(obj)) &&
                    !(GameConsts.IsZiggurat(obj)))
                {
                    string objStr = obj.ToString();
                    // Takes the last two characters of the ObjectType name; for example, a name
                    // ending in 03 turns act_build_mill into act_build_mill03.
                    act_str += objStr.Substring(objStr.Length - 2, 2);
                }
                #endregion
            }
            else if (act == ActionType.Act_Res_Product)
            {
                #region Product
                // Production keys name the produced resource rather than the building; for
                // example, a mill produces food, giving act_production_food plus the level suffix.
                act_str += "production_";

                if (GameConsts.IsMill(obj))
                    act_str += "food";
                else if (GameConsts.IsSawmill(obj))
                    act_str += "wood";
                else if (GameConsts.IsQuarry(obj))
                    act_str += "stone";
                else if (GameConsts.IsMine(obj))
                    act_str += "gem";
                else if (GameConsts.IsFarm(obj))
                    act_str += "farm";
                else if (GameConsts.IsMagicBerry(obj))
                    act_str += "magic_berry";

                // Every production key gets the suffix, farms included, which matches the numbered
                // act_production_farm members.
                string objStr = obj.ToString();
                act_str += objStr.Substring(objStr.Length - 2, 2);
                #endregion
            }
            else if (act == ActionType.Act_Res_Take)
            {
                #region Take
                // Collectable items get a fixed remove_ name. Everything else is gathered by
                // resource kind with no level suffix; for example, a food resource gives
                // act_gather_food.
                if (GameConsts.IsMagicBerry(obj))
                    act_str += "remove_magic_berry";
                else if (GameConsts.IsArcheStand(obj))
                    act_str += "remove_archer_stand";
                else if (GameConsts.IsPaperWithNotes(obj))
                    act_str += "remove_paper_with_notes";
                else if (GameConsts.IsMagicMushroom(obj))
                    act_str += "remove_magic_mushroom";
                else
                {
                    act_str += "gather_";

                    if (GameConsts.IsFood(obj))
                        act_str += "food";
                    else if (GameConsts.IsWood(obj))
                        act_str += "wood";
                    else if (GameConsts.IsStone(obj))
                        act_str += "stone";
                    else if (GameConsts.IsGem(obj))
                        act_str += "gem";
                }
                #endregion
            }
            else if (act == ActionType.Act_Obst_Remove)
            {
                #region Remove
                // The first four cases assign complete names that replace the act_ prefix, while
                // the waterlily, magic berry and weed cases append to it. A tower here gets the
                // same restore name as when it is built.
                if (GameConsts.IsObst_Sleepyhead(obj))
                    act_str = "act_kill_monster02";
                else if (GameConsts.IsObst_Troll(obj))
                    act_str = "act_kill_monster04";
                else if (GameConsts.IsGnomeSmuggler(obj))
                    act_str = "act_remove_gnome_smuggler";
                else if (GameConsts.IsTower(obj))
                    act_str = "act_restore_signal_tower";
                else if (GameConsts.IsObst_Waterlily(obj))
                    act_str += "plant_waterlily";
                else if (GameConsts.IsMagicBerry(obj))
                    act_str += "remove_magic_berry";
                else if (GameConsts.IsWeed(obj))
                    act_str += "remove_weed";
                else
                {
                    // Generic obstacles are named remove_, their kind and the level suffix; for
                    // example, a swamp whose name ends in 02 gives act_remove_swamp02.
                    act_str += "remove_";

                    if (GameConsts.IsObst_Bridge(obj))
                        act_str += "bridge";
                    else if (GameConsts.IsObst_Stone(obj))
                        act_str += "stone";
                    else if (GameConsts.IsObst_Wood(obj))
                        act_str += "wood";
                    else if (GameConsts.IsObst_Swamp(obj))
                        act_str += "swamp";
                    else if (GameConsts.IsObst_Pit(obj))
                        act_str += "pit";
                    else if (GameConsts.IsObst_Fern(obj))
                        act_str += "fern";
                    else if (GameConsts.IsObst_Elfgates(obj))
                        act_str += "elfgates";

                    string objStr = obj.ToString();
                    act_str += objStr.Substring(objStr.Length - 2, 2);
                }
                #endregion
            }
            else if (act == ActionType.Act_Obj_SpeedUpProduction)
            {
                // There is no object-dependent part, so every object maps to one shared key.
                act_str += "speedup_production";
            }

            Act_Type_Raw rawAct = Act_Type_Raw.ACT_NONE;

            // An unmatched type, or an action none of the branches handles, leaves a string that
            // is not a member; IsDefined keeps Parse from throwing on it.
            if (Enum.IsDefined(typeof(Act_Type_Raw), act_str))
            {
                rawAct = (Act_Type_Raw)Enum.Parse(typeof(Act_Type_Raw), act_str);
            }
            return rawAct;
        }

        /// <summary>
        /// Looks up the Build key, so for levelled buildings the suffix in the type's name picks
        /// that level's cost. When the key is missing, the amount is returned as constructed.
        /// </summary>
        public ResourcesAmount GetBuildingCost(ObjectType type)
        {
            ResourcesAmount res = new ResourcesAmount();

            Act_Type_Raw act = getRawActType(type, ActionType.Act_Obj_Build);
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetObstRemoveCost(ObjectType type)
        {
            Act_Type_Raw act = Act_Type_Raw.ACT_NONE;
            // Resources and items are taken rather than removed, so they use the gather and
            // remove_ item names of the Take branch.
            if (GameConsts.IsResource(type) || GameConsts.IsItem(type))
            {
                act = getRawActType(type, ActionType.Act_Res_Take);
            }
            else
            {
                act = getRawActType(type, ActionType.Act_Obst_Remove);
            }

            ResourcesAmount res = new ResourcesAmount();
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        /// <summary>
        /// Durations come from acts_time, which holds the time column of the costs rows; 0 means no
        /// matching row.
        /// </summary>
        public int GetProductionTime(ObjectType type)
        {
            Act_Type_Raw actProd = getRawActType(type, ActionType.Act_Res_Product);

            if (acts_time.ContainsKey(actProd))
            {
                return acts_time[actProd];
            }
            return 0;
        }

        public int GetActionTime(ObjectType type, ActionType action)
        {
            // For production buildings and the four house kinds, the upgrade time is looked up
            // under the type returned by GameConsts.GetUpgradeType, so the swap happens before the
            // key is built.
            if (action == ActionType.Act_Obj_Upgrade)
            {
                if (GameConsts.IsProductionBuilding(type) || GameConsts.IsHouse(type) ||
                    GameConsts.IsFiremanHouse(type) || GameConsts.IsWizardHouse(type) ||
                    GameConsts.IsHumoristHouse(type))
                {
                    type = GameConsts.GetUpgradeType(type);
                }
            }

            Act_Type_Raw act = getRawActType(type, action);
            if (acts_time.ContainsKey(act))
            {
                return acts_time[act];
            }
            return 0;
        }

        /// <summary>
        /// Indexes the dictionary directly, so a config without an act_production_altar row makes
        /// this throw KeyNotFoundException instead of returning 0.
        /// </summary>
        public int GetAltarProductionTime()
        {
            return acts_time[Act_Type_Raw.act_production_altar];
        }

        /// <summary>
        /// Builds a ResourcesAmount from the altar's gives entry and keeps only the chosen
        /// resource. For Res_Wood, food, gem and stone are zeroed, so a configured 5 food and 3
        /// wood becomes 3 wood. Worker counts are untouched, and any other type keeps the whole
        /// reward.
        /// </summary>
        public ResourcesAmount GetAltarReward(ObjectType type)
        {
            ResourcesAmount res = new ResourcesAmount(acts_gives[Act_Type_Raw.act_production_altar]);

            switch (type)
            {
                case ObjectType.Res_Food:
                    res.gem = 0;
                    res.wood = 0;
                    res.stone = 0;
                    break;

                case ObjectType.Res_Gem:
                    res.food = 0;
                    res.wood = 0;
                    res.stone = 0;
                    break;

                case ObjectType.Res_Wood:
                    res.food = 0;
                    res.gem = 0;
                    res.stone = 0;
                    break;

                case ObjectType.Res_Stone:
                    res.food = 0;
                    res.gem = 0;
                    res.wood = 0;
                    break;

                default:
                    break;
            }

            return res;
        }

        /// <summary>
        /// Chooses a source by action. House kinds get a population count computed from the type
        /// name, ships get nothing, and other built or demolished objects use their Build gives.
        /// Remove, Take, Product and Work map to Take or Product keys, and any other action gets an
        /// empty amount.
        /// </summary>
        public ResourcesAmount GetReward(ObjectType type, ActionType action)
        {
            ResourcesAmount res = new ResourcesAmount();

            if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Demolish)
            {
                if (GameConsts.IsHouse(type))
                {
                    // The level comes from the name: one unless it contains 2 or 3. The 2 test
                    // runs first, so a name containing both digits yields 2.
                    res.worker = 1;
                    if (type.ToString().Contains("2"))
                        res.worker = 2;
                    else if (type.ToString().Contains("3"))
                        res.worker = 3;
                }
                else if (GameConsts.IsFiremanHouse(type))
                {
                    res.fireman = 1;
                    if (type.ToString().Contains("2"))
                        res.fireman = 2;
                    else if (type.ToString().Contains("3"))
                        res.fireman = 3;
                }
                else if (GameConsts.IsWizardHouse(type))
                {
                    res.wizard = 1;
                    if (type.ToString().Contains("2"))
                        res.wizard = 2;
                    else if (type.ToString().Contains("3"))
                        res.wizard = 3;
                }
                else if (GameConsts.IsHumoristHouse(type))
                {
                    res.humorist = 1;
                    if (type.ToString().Contains("2"))
                        res.humorist = 2;
                    else if (type.ToString().Contains("3"))
                        res.humorist = 3;
                }
                else if (GameConsts.IsObj_Ship(type))
                {
                    //nothing
                }
                else
                {
                    Act_Type_Raw act = getRawActType(type, ActionType.Act_Obj_Build);

                    if (acts_gives.ContainsKey(act))
                    {
                        res.AddResources(acts_gives[act]);
                    }
                }
            }
            else if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
            {
                // A resource reached through Remove is looked up as a Take, the same way
                // GetObstRemoveCost handles costs.
                if (action == ActionType.Act_Obst_Remove && GameConsts.IsResource(type))
                {
                    action = ActionType.Act_Res_Take;
                }

                Act_Type_Raw act = getRawActType(type, action);

                if (acts_gives.ContainsKey(act))
                {
                    res.AddResources(acts_gives[act]);
                }
            }
            else if (action == ActionType.Act_Res_Product || action == ActionType.Act_Obj_Work)
            {
                // Working a building pays the same as its production cycle.
                if (action == ActionType.Act_Obj_Work)
                    action = ActionType.Act_Res_Product;

                Act_Type_Raw act = getRawActType(type, action);

                if (acts_gives.ContainsKey(act))
                {
                    res.AddResources(acts_gives[act]);
                }
            }

            return res;
        }

        public ResourcesAmount GetUpgradeCost(ObjectType type, int curLevel)
        {
            ResourcesAmount res = new ResourcesAmount();

            // The cost looked up is that of the type GetUpgradeType returns. Upgrade shares the
            // Build naming, so for example a mill upgrade type ending in 02 reads
            // act_build_mill02.
            type = GameConsts.GetUpgradeType(type);
            Act_Type_Raw act = getRawActType(type, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetTreeGrowCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            // GardenTree with Upgrade maps to act_water_seedbed.
            Act_Type_Raw act = getRawActType(ObjectType.Obj_GardenTree, ActionType.Act_Obj_Upgrade);
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetTreeRestoreCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            // DeadTree with Build maps to act_restore_tree.
            Act_Type_Raw act = getRawActType(ObjectType.Obj_DeadTree, ActionType.Act_Obj_Build);
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public float GetStunCooldownTime()
        {
            // The guard checks acts_costs while the value comes from acts_time. Both are filled
            // from the same rows, so a key in one is in the other. The int time widens to float.
            if (acts_costs.ContainsKey(Act_Type_Raw.act_stun_delay))
            {
                return acts_time[Act_Type_Raw.act_stun_delay];
            }

            return 0;
        }

        public ResourcesAmount GetGremlinKillCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            // A fixed key with no object part; the getters below follow the same lookup pattern.
            Act_Type_Raw act = Act_Type_Raw.act_kill_monster01;
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetSignalTowerBurnCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            Act_Type_Raw act = Act_Type_Raw.act_burn_signal_fire;
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetWaterlilyPlantCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            Act_Type_Raw act = Act_Type_Raw.act_plant_waterlily;
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetRemoveKrakenCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            Act_Type_Raw act = Act_Type_Raw.act_kill_kraken;
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }

        public ResourcesAmount GetSpeedUpProductionCost()
        {
            ResourcesAmount res = new ResourcesAmount();

            Act_Type_Raw act = Act_Type_Raw.act_speedup_production;
            if (acts_costs.ContainsKey(act))
            {
                res.AddResources(acts_costs[act]);
            }

            return res;
        }


        /// <summary>
        /// Member names double as keys: config rows are parsed by name, and getRawActType builds
        /// names to match. Renaming a member therefore breaks both sides, while the numbers are
        /// only round-tripped through the row's int type.
        /// </summary>
        private enum Act_Type_Raw
        {
            /// <summary>
            /// Returned by getRawActType when no member matches the built name.
            /// </summary>
            ACT_NONE = 0,
            act_gather_food = 1,
            act_gather_wood = 2,
            act_gather_stone = 3,
            act_gather_gem = 4,

            act_remove_stone01 = 5, //for obstacles remove
            act_remove_stone02 = 6,
            act_remove_stone03 = 7,
            act_remove_wood01 = 8,
            act_remove_wood02 = 9,
            act_remove_wood03 = 10,
            act_remove_swamp01 = 11,
            act_remove_swamp02 = 12,
            act_remove_swamp03 = 13,
            act_remove_pit01 = 14,
            act_remove_pit02 = 15,
            act_remove_pit03 = 16,
            act_remove_bridge01 = 17,
            act_remove_bridge02 = 18,
            act_remove_bridge03 = 19,

            act_build_worker_house01 = 20, //for build
            act_build_worker_house02 = 21,
            act_build_worker_house03 = 22,
            act_build_wizard_house01 = 23,
            act_build_wizard_house02 = 24,
            act_build_wizard_house03 = 25,
            act_build_fireman_house01 = 26,
            act_build_fireman_house02 = 27,
            act_build_fireman_house03 = 28,
            act_build_mill01 = 29,
            act_build_mill02 = 30,
            act_build_mill03 = 31,
            act_build_sawmill01 = 32,
            act_build_sawmill02 = 33,
            act_build_sawmill03 = 34,
            act_build_quarry01 = 35,
            act_build_quarry02 = 36,
            act_build_quarry03 = 37,
            act_build_mine01 = 38,
            act_build_mine02 = 39,
            act_build_mine03 = 40,

            act_plant_tree = 41,
            act_restore_beehive = 42,
            act_enable_portal = 43,
            act_restore_wharf = 44,
            act_feed_fire = 45,
            act_restore_tree = 46,
            act_plant_waterlily = 47,
            act_build_megalith = 48,
            act_build_farm = 49,
            act_restore_signal_tower = 50,
            act_burn_signal_fire = 51,
            act_restore_lotus = 52,
            act_restore_altar = 53,
            act_plant_big_tree = 54,
            act_restore_well = 55,
            act_water_seedbed = 56,
            act_extinguish_building = 57,
            act_kill_monster01 = 58,
            act_kill_monster02 = 59,
            act_kill_monster03 = 60,
            act_open_big_lotus = 61,
            act_restore_big_tree = 62,
            act_production_food01 = 63,
            act_production_food02 = 64,
            act_production_food03 = 65,
            act_production_wood01 = 66,
            act_production_wood02 = 67,
            act_production_wood03 = 68,
            act_production_stone01 = 69,
            act_production_stone02 = 70,
            act_production_stone03 = 71,
            act_production_gem01 = 72,
            act_production_gem02 = 73,
            act_production_gem03 = 74,
            act_production_altar = 75,
            act_production_farm01 = 76,
            act_production_farm02 = 77,
            act_production_farm03 = 78,
            act_production_farm04 = 79,
            act_stun_delay = 80,
            act_remove_bridge04 = 81,
            act_restore_fishnet = 82,
            act_set_table = 83,
            act_turn_on_scene = 84,
            act_kill_kraken = 85,
            act_restore_statue = 86,
            act_kill_monster04 = 87,
            act_restore_cableway = 88,
           
            act_speedup_production = 89,
           
            act_build_humorist_house01 = 90,
            act_build_humorist_house02 = 91,
            act_build_humorist_house03 = 92,
            act_restore_castle = 93,
            act_remove_fern01 = 94,
            act_build_new_house = 95,
            act_remove_elfgates01 = 96,
            act_remove_elfgates02 = 97,
            act_build_ship = 98,
            act_build_griff_nest = 99,
            
            act_remove_magic_berry = 100,
            act_remove_archer_stand = 101,
            act_remove_paper_with_notes = 102,
            act_build_old_mine = 103,
            act_remove_magic_mushroom = 104,
            act_remove_weed = 105,
            act_plant_magical_tree = 106,
            act_build_ziggurat = 107,
            act_remove_gnome_smuggler = 108,
        }
    }
}
