/*
 * What a click on a map object does. The object offers an action (build, upgrade, take, remove,
 * restore, ...) with a cost from ObjectsDataManager; when the player has it and a unit of the
 * needed kind can walk there (and, for a fireman's watering, a well works), the materials are paid
 * and the action is queued for that kind of unit. When the unit has worked, CompleteAction changes
 * the map, gives the reward and counts the task.
 */
using System;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		/// <summary>
		/// Raised from BaseObject.Init through HandleObjectCreated.
		/// </summary>
		public event Action<BaseObject> event_afterObjectCreated;
		/// <summary>
		/// Raised from DeInit while the object is still on its path point and in the objects list.
		/// </summary>
		public event Action<BaseObject> event_beforeObjectDestroyed;

		/// <summary>
		/// The object whose info panel SelectObject last showed; destroying it hides the panel.
		/// </summary>
		BaseMapObject infoObject;

		/// <summary>The shown info panel listens to the player's resources, which outlive the level: it closes with the level.</summary>
		public override void DoDestroy ()
		{
			if (InfoPanelManager.I != null)
			{
				InfoPanelManager.I.HideInfoPanel();
			}
			base.DoDestroy();
		}

		public void HandleObjectCreated (BaseObject obj)
		{
			if (event_afterObjectCreated != null)
			{
				event_afterObjectCreated(obj);
			}
		}

		public void HandleObjectDestroyed (BaseObject obj)
		{
			if (obj == infoObject && InfoPanelManager.I != null)
			{
				InfoPanelManager.I.HideInfoPanel();
			}
			if (event_beforeObjectDestroyed != null)
			{
				event_beforeObjectDestroyed(obj);
			}
		}

		/// <summary>
		/// Only house kinds and production buildings can be offered an upgrade or a speed-up.
		/// </summary>
		static bool IsUpgradeable (ObjectType type)
		{
			return GameConsts.IsHouse(type) || GameConsts.IsWizardHouse(type) || GameConsts.IsFiremanHouse(type)
				|| GameConsts.IsHumoristHouse(type) || GameConsts.IsProductionBuilding(type);
		}

		/// <summary>
		/// Each class has its own flag: Portal uses isActivated, and WaterColumn and Farm count as
		/// restored unless destroyed. The first type that matches decides, and any unlisted object
		/// counts as restored.
		/// </summary>
		static bool IsRestored (BaseMapObject obj)
		{
			if (obj is Statue) return (obj as Statue).isRestore;
			if (obj is Tower) return (obj as Tower).isRestore;
			if (obj is Stoneheadge) return (obj as Stoneheadge).isRestore;
			if (obj is MagicTree) return (obj as MagicTree).isRestore;
			if (obj is HolidayScene) return (obj as HolidayScene).isRestore;
			if (obj is HolidayTable) return (obj as HolidayTable).isRestore;
			if (obj is NewHouse) return (obj as NewHouse).isRestore;
			if (obj is Ship) return (obj as Ship).isRestore;
			if (obj is RestoringBuilding) return (obj as RestoringBuilding).isRestore;
			if (obj is Portal) return (obj as Portal).isActivated;
			if (obj is GriffNest) return (obj as GriffNest).isRestore;
			if (obj is Castle) return (obj as Castle).isRestore;
			if (obj is Beehives) return (obj as Beehives).isRestore;
			if (obj is FishNet) return (obj as FishNet).isRestore;
			if (obj is Cableway) return (obj as Cableway).isRestore;
			if (obj is Wharf) return (obj as Wharf).isRestore;
			if (obj is DeadTree) return (obj as DeadTree).isRestored;
			if (obj is Altar) return (obj as Altar).isRestored;
			if (obj is WaterColumn) return !(obj as WaterColumn).isDestroyed;
			if (obj is Farm) return !(obj as Farm).isDestroyed;
			return true;
		}

		/// <summary>The action a click on the object asks for; Act_None when there is nothing to do.</summary>
		/// <param name="forInfo">Unread: the info panel describes the same action a click asks for.</param>
		public ActionType GetAvailableAction (BaseMapObject obj, bool forInfo = false)
		{
			var type = obj.ObjectType;
			// Checked first, so a destroyed farm or well is rebuilt rather than upgraded, and a
			// building place always builds.
			if (obj is BuildingArea || ((obj is Farm || obj is WaterColumn) && !IsRestored(obj)))
			{
				return ActionType.Act_Obj_Build;
			}
			if (obj.IsGremlin)
			{
				return ActionType.Act_Obj_Demolish;
			}
			if (obj is GardenTree)
			{
				var state = (obj as GardenTree).state;
				// A bed is built, a seedbed is upgraded, and any other state offers nothing.
				return state == GardenTree.State.bed ? ActionType.Act_Obj_Build
					: state == GardenTree.State.seedbed ? ActionType.Act_Obj_Upgrade : ActionType.Act_None;
			}
			if (obj is Market)
			{
				return ActionType.Act_Obj_Work;
			}
			if (IsUpgradeable(type))
			{
				// An upgrade needs the next enum value present in the level and an upgrade type
				// that is neither none nor the type itself. So a building at its top level falls
				// through to the speed-up check.
				if (LevelDataManager.I.IsBuildingPresent(type + 1) && GameConsts.GetUpgradeType(type) != ObjectType.Obj_None
					&& GameConsts.GetUpgradeType(type) != type)
				{
					return ActionType.Act_Obj_Upgrade;
				}
				// A production building that cannot upgrade is offered a speed-up whenever any
				// house is a humorist house.
				if (GameConsts.IsProductionBuilding(type) && ObjectsManager.I.Houses.Any(h => h.IsHumoristHouse))
				{
					return ActionType.Act_Obj_SpeedUpProduction;
				}
				return ActionType.Act_None;
			}
			if (GameConsts.IsResource(type) || GameConsts.IsItem(type))
			{
				return ActionType.Act_Res_Take;
			}
			// Towers are checked before the general obstacle rule: they are removed until
			// restored, then offer nothing.
			if (GameConsts.IsTower(type))
			{
				return IsRestored(obj) ? ActionType.Act_None : ActionType.Act_Obst_Remove;
			}
			if (obj.IsObstacle)
			{
				return ActionType.Act_Obst_Remove;
			}
			// Any other object offers a build (its restoration) until restored.
			return IsRestored(obj) ? ActionType.Act_None : ActionType.Act_Obj_Build;
		}

		/// <summary>What the action costs: units it needs and materials it takes.</summary>
		public ResourcesAmount GetResourcesAmountForAction (ActionType action, BaseMapObject obj)
		{
			var data = ObjectsDataManager.I;
			switch (action)
			{
			case ActionType.Act_Obj_Build:
				// A building place costs what it builds.
				return obj is BuildingArea ? data.GetBuildingCost((obj as BuildingArea).objToBuild) : data.GetBuildingCost(obj.ObjectType);
			case ActionType.Act_Obj_Upgrade:
				// The cost depends on the current level. Only buildings and garden trees are ever
				// offered an upgrade.
				return obj is GardenTree ? data.GetTreeGrowCost() : data.GetUpgradeCost(obj.ObjectType, (obj as BaseBuilding).level);
			case ActionType.Act_Obst_Remove:
			case ActionType.Act_Res_Take:
				// Removal and taking share a cost. A waterlily with additionalInfo_1 equal to 1
				// uses the kraken cost instead.
				return obj.IsWaterlily && obj.additionalInfo_1 == 1 ? data.GetRemoveKrakenCost() : data.GetObstRemoveCost(obj.ObjectType);
			case ActionType.Act_Obj_Demolish:
				return data.GetGremlinKillCost();
			case ActionType.Act_Obj_SpeedUpProduction:
				return data.GetSpeedUpProductionCost();
			case ActionType.Act_Obj_Work:
				return obj is Market ? new ResourcesAmount((obj as Market).res_from) : new ResourcesAmount();
			default:
				return new ResourcesAmount();
			}
		}

		public ResourcesAmount GetReward (ActionType action, BaseMapObject obj)
		{
			ResourcesAmount reward;
			var obstacle = obj as Obstacle;
			// The reward source is chosen in order: a market's res_to, then the altar row for an
			// obstacle the altar made (keyed by the obstacle's own type), then the creator's
			// product reward for other created obstacles, and otherwise the object's own reward
			// for the action.
			if (obj is Market)
			{
				reward = new ResourcesAmount((obj as Market).res_to);
			}
			else if (obstacle != null && obstacle.creator == ObjectType.Obj_Altar)
			{
				reward = ObjectsDataManager.I.GetAltarReward(obj.ObjectType);
			}
			else if (obstacle != null && obstacle.creator != ObjectType.Obj_None)
			{
				reward = ObjectsDataManager.I.GetReward(obstacle.creator, ActionType.Act_Res_Product);
			}
			else
			{
				reward = ObjectsDataManager.I.GetReward(obj.ObjectType, action);
			}
			// Unit counts are saved before multiplying.
			var units = new ResourcesAmount { worker = reward.worker, fireman = reward.fireman, wizard = reward.wizard, humorist = reward.humorist };
			var result = new ResourcesAmount();
			for (int i = 0; i < obj.RewardMultiplier; i++)
			{
				result.AddResources(reward);
			}
			// Unit counts are put back so only materials are multiplied. For example, 3 food and 1
			// worker with a multiplier of 2 give 6 food and 1 worker, and a multiplier of 0 gives
			// no materials but keeps the units.
			for (int i = (int)ResourceType.Res_Worker; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				result[i] = units[i];
			}
			return result;
		}

		public bool CheckIfActionCanBeDone (ActionType action, BaseMapObject obj)
		{
			// Tests the whole cost, unit counts included, against what the player has.
			return action != ActionType.Act_None && Player.I.ResourcesHave.Covers(GetResourcesAmountForAction(action, obj));
		}

		/// <summary>The kind of unit an action needs: the unit its cost asks for, a builder when it asks for none.</summary>
		static ResourceType UnitFor (ResourcesAmount cost, ActionType action)
		{
			// Demolish always needs a fireman and speed-up a humorist. Otherwise the first unit
			// kind the cost names wins, in the order fireman, wizard, humorist. For example, a
			// cost with 1 wizard and 1 humorist needs a wizard.
			if (action == ActionType.Act_Obj_Demolish) return ResourceType.Res_Fireman;
			if (action == ActionType.Act_Obj_SpeedUpProduction) return ResourceType.Res_Humorist;
			if (cost.fireman > 0) return ResourceType.Res_Fireman;
			if (cost.wizard > 0) return ResourceType.Res_Wizard;
			if (cost.humorist > 0) return ResourceType.Res_Humorist;
			return ResourceType.Res_Worker;
		}

		/// <summary>The materials of a cost, without the units, which are not spent.</summary>
		static ResourcesAmount Materials (ResourcesAmount cost)
		{
			// Pay, Give and refunds use this, so unit counts are never spent or added.
			return new ResourcesAmount { food = cost.food, wood = cost.wood, stone = cost.stone, gem = cost.gem };
		}

		public void SelectObject (BaseMapObject obj)
		{
			if (obj == null || obj.IsDeInited)
			{
				return;
			}
			// A second click on a queued object cancels it and refunds the materials of its cost,
			// computed again now.
			var queued = ActionsQueueManager.I.Queue.FirstOrDefault(a => a.obj == obj);
			if (queued != null)
			{
				ActionsQueueManager.I.RemoveAction(queued.action, obj);
				Player.I.AddResources(Materials(GetResourcesAmountForAction(queued.action, obj)));
				return;
			}
			// While a unit walks to the object or works on it, clicks do nothing.
			if (ActionsQueueManager.I.IsBusy(obj))
			{
				return;
			}
			var action = GetAvailableAction(obj);
			var market = obj as Market;
			if (market != null)
			{
				market.ShowInfoPanel();
			}
			else if (InfoPanelManager.I != null && ActionPanelsManager.I.IsCanShowInfo(obj))
			{
				// The panel shown is the clicked object's: an object that shows none leaves none shown.
				InfoPanelManager.I.HideInfoPanel();
				InfoPanelManager.I.ShowInfoPanel(obj);
				infoObject = obj;
			}
			// The panel is still shown for objects that offer no action.
			if (action == ActionType.Act_None)
			{
				return;
			}
			var cost = GetResourcesAmountForAction(action, obj);
			// Nothing is paid when the player lacks the cost; only a panel is shown.
			if (!Player.I.ResourcesHave.Covers(cost))
			{
				ActionPanelsManager.I.ShowPanel_NotEnoughResources(obj, cost);
				return;
			}
			// A market trades at once, with no unit involved.
			if (market != null)
			{
				Pay(obj, cost);
				Give(obj, GetReward(action, obj));
				return;
			}
			var unit = UnitFor(cost, action);
			// Any house of the unit's kind with a path will do, even with no free unit; the queue
			// waits for one.
			if (!ObjectsManager.I.Houses.Any(h => h.workerType == unit && PathGraph.I.CalculatePath(h.ObjectPathPoint, obj.ObjectPathPoint).length != PathPointToFind.PNT_NO_WAY))
			{
				ActionPanelsManager.I.ShowPanel_NoWay(obj);
				return;
			}
			// A fireman's work on a garden tree needs at least one well that is not destroyed.
			// With no wells in the list, All is true and the panel shows.
			if (unit == ResourceType.Res_Fireman && obj.IsGardenTree && ObjectsManager.I.waterColumnsList.All(w => w.isDestroyed))
			{
				ActionPanelsManager.I.ShowPanel_NoWell(obj);
				return;
			}
			// Materials are paid when the action is queued, not when it completes.
			Pay(obj, cost);
			ActionsQueueManager.I.AddAction(action, obj, unit);
		}

		void Pay (BaseMapObject obj, ResourcesAmount cost)
		{
			var materials = Materials(cost);
			Player.I.DecreaseResources(materials);
			ShowResources(materials, obj.transform.position, EffectType.kEffect_FallDownResource);
		}

		void Give (BaseMapObject obj, ResourcesAmount reward)
		{
			var materials = Materials(reward);
			Player.I.AddResources(materials);
			ShowResources(materials, obj.transform.position, EffectType.kEffect_FlyUpResurces);
			foreach (var task in new[] { TaskType.gather_food, TaskType.gather_wood, TaskType.gather_stone, TaskType.gather_gem })
			{
				// Each gather task's value is one above its material's index in ResourcesAmount.
				TaskManager.I.AddProgress(task, materials[(int)task - 1]);
			}
		}

		static void ShowResources (ResourcesAmount res, Vector3 pos, EffectType type)
		{
			// Skipped when there is no EffectManager or no material (index below Res_Worker) is
			// positive.
			if (EffectManager.I == null || !Enumerable.Range(0, (int)ResourceType.Res_Worker).Any(i => res[i] > 0))
			{
				return;
			}
			var effect = EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, pos, null, false) as EffectResourcesGroup;
			if (effect != null)
			{
				effect.Play(res, pos, type);
			}
		}

		/// <summary>How long a unit works on the action, in seconds of game time.</summary>
		public float GetActionDuration (ActionType action, BaseObject target)
		{
			// A building place uses the type it builds. A table time of 0 or less falls back to
			// the per-action default.
			var type = target is BuildingArea ? (target as BuildingArea).objToBuild : target.ObjectType;
			float time = ObjectsDataManager.I.GetActionTime(type, action);
			return time > 0 ? time : GameConsts.GetActionTime(action);
		}

		/// <summary>The unit has worked: the map changes, the reward comes, the task counts.</summary>
		public void CompleteAction (ActionType action, BaseObject target, Unit unit)
		{
			var obj = target as BaseMapObject;
			if (obj == null)
			{
				return;
			}
			var type = obj.ObjectType;
			// The reward is taken before the map changes, since ReplaceObject and DeInit follow.
			var reward = GetReward(action, obj);
			var taskType = type;
			switch (action)
			{
			case ActionType.Act_Obj_Build:
				if (obj is BuildingArea)
				{
					// The task and reward belong to the type built, using its build reward.
					taskType = (obj as BuildingArea).objToBuild;
					reward = ObjectsDataManager.I.GetReward(taskType, ActionType.Act_Obj_Build);
					ObjectsManager.I.ReplaceObject(obj, taskType);
				}
				else
				{
					Restore(obj);
				}
				break;
			case ActionType.Act_Obj_Upgrade:
				if (obj is GardenTree)
				{
					(obj as GardenTree).Grow();
				}
				else
				{
					// The next enum value is the upgraded type, and the reward is that type's
					// build reward.
					taskType = type + 1;
					reward = ObjectsDataManager.I.GetReward(taskType, ActionType.Act_Obj_Build);
					ObjectsManager.I.ReplaceObject(obj, taskType);
				}
				break;
			case ActionType.Act_Obst_Remove:
			case ActionType.Act_Res_Take:
				// Removal depends on the kind of object. A tower is restored. A waterlily or
				// bridge leaves the map without being destroyed, and the bridge's collider is
				// turned off. A sleepyhead only leaves its path point. A troll is destroyed
				// without DeInit. Ferns and gnome smugglers stay. Everything else is taken off the
				// map and destroyed.
				if (GameConsts.IsTower(type))
				{
					(obj as Tower).Restore();
				}
				else if (obj.IsWaterlily)
				{
					obj.DeInit(false);
				}
				else if (GameConsts.IsObst_Bridge(type))
				{
					obj.DeInit(false);
					obj.GetComponent<MeshCollider>().enabled = false;
				}
				else if (obj.IsSleepyhead && obj.ObjectPathPoint != null)
				{
					obj.ObjectPathPoint.PointObjects.Remove(obj);
				}
				else if (obj.IsTroll)
				{
					Destroy(obj.gameObject);
				}
				else if (!obj.IsFern && !obj.IsGnomeSmuggler)
				{
					obj.DeInit(true);
				}
				var production = obj.transform.parent != null ? obj.transform.parent.GetComponent<ProductionBuilding>() : null;
				// When the removed object is the product its parent building holds, the building
				// stops holding it.
				if (production != null && production.product == obj)
				{
					production.product = null;
				}
				break;
			// Other actions give nothing and count no task here.
			default:
				return;
			}
			Give(obj, reward);
			// The reward and task progress come only after the map has changed.
			TaskManager.I.AddProgress(TaskManager.TaskFor(action, taskType), 1);
		}

		static void Restore (BaseMapObject obj)
		{
			// Mirrors IsRestored, except that a tower is restored by its removal action. A garden
			// tree grows, a farm only clears isDestroyed, and any other type is left unchanged.
			if (obj is Statue) (obj as Statue).Restore();
			else if (obj is Stoneheadge) (obj as Stoneheadge).Restore();
			else if (obj is MagicTree) (obj as MagicTree).Restore();
			else if (obj is HolidayScene) (obj as HolidayScene).Restore();
			else if (obj is HolidayTable) (obj as HolidayTable).Restore();
			else if (obj is NewHouse) (obj as NewHouse).Restore();
			else if (obj is Ship) (obj as Ship).Restore();
			else if (obj is RestoringBuilding) (obj as RestoringBuilding).Restore();
			else if (obj is Portal) (obj as Portal).Activate();
			else if (obj is GriffNest) (obj as GriffNest).Restore();
			else if (obj is Castle) (obj as Castle).Restore();
			else if (obj is Beehives) (obj as Beehives).Restore();
			else if (obj is FishNet) (obj as FishNet).Restore();
			else if (obj is Cableway) (obj as Cableway).Restore();
			else if (obj is Wharf) (obj as Wharf).Restore();
			else if (obj is DeadTree) (obj as DeadTree).Restore();
			else if (obj is Altar) (obj as Altar).Restore();
			else if (obj is WaterColumn) (obj as WaterColumn).Restore();
			else if (obj is Farm) (obj as Farm).isDestroyed = false;
			else if (obj is GardenTree) (obj as GardenTree).Grow();
		}
	}
}
