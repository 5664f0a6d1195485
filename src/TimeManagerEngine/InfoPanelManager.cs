/*
 * Shows an info window for a map object. ShowInfoPanel sorts the object by its ObjectType and
 * state into one of four label sets (build, upgrade, give resources, need only), and each of these
 * routes ends in InfoPanel. InfoPanel fills two reused ResourcesAmount caches with what the action
 * costs and what it yields. It then picks a panel from panels by how many resource kinds are
 * needed, shows it, and clamps the shared container inside the screen. Only one panel is tracked
 * in currShowedPanel, and each new show hides the previous one first.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Контроллер инфо-окна ресурсов
	/// Реализует выбор панели и адаптацию под экран
	/// </summary>
	public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
	{
		/// <summary>
		/// Родительский трансформ всех панелей-инфоокон.
		/// Видимость самих окон регулируется в их контроллерах.
		/// </summary>
		public Transform panelsContainer;

		/// <summary>
		/// массив панелей-инфоокон.
		/// </summary>
		public InfoPanel[] panels;

		/// <summary>
		/// The panel last shown. HideInfoPanel hides it and resets it to null, and SetPosition
		/// reads its BaseSize, so it must be set before SetPosition runs.
		/// </summary>
		private InfoPanel currShowedPanel;

		/// <summary>
		/// Working position, rebuilt from the object's position on every SetPosition call.
		/// </summary>
		private Vector3 pos = Vector3.zero;

		/// <summary>
		/// required action type to get/build/exploit... object
		/// </summary>
		private ActionType objAction;

		/// <summary>
		/// how far description panel located from object centerPoint
		/// </summary>
		private Vector3 panelOffset = new Vector3(0f, 100f, 0f);

		/// <summary>
		/// Кеши для подсчета количества ресурсов в панели
		/// </summary>
		private ResourcesAmount resNeed = new ResourcesAmount();
		/// <summary>
		/// Both caches are cleared at the start of each InfoPanel call, refilled, and handed to the
		/// shown panel.
		/// </summary>
		private ResourcesAmount resGive = new ResourcesAmount();

		/// <summary>
		/// Shared loop index and count of needed resource kinds, used only inside InfoPanel.
		/// </summary>
		private int i, counter;

		/// <summary>
		/// Reference screen size in panel units. Only its y is used, as the visible height, and
		/// SetPosition derives the visible width from it with the camera aspect.
		/// </summary>
		public Vector2 nativeResolution;

		/// <summary>
		/// Chooses the label set from the object's type and state. A type not matched below shows
		/// nothing and leaves the current panel as it is.
		/// </summary>
		public void ShowInfoPanel(BaseMapObject obj)
		{
			switch (obj.ObjectType)
			{
					#region Строения в глоб.карте. Отображают меню построения.

				case ObjectType.Obj_BuildingPlace:
					InfoBuild(obj);
					break;

					#endregion

					#region Улучшаемые. Отображают меню улучшения.

				case ObjectType.Obj_House01:
				case ObjectType.Obj_House02:
				case ObjectType.Obj_Elftree01:
				case ObjectType.Obj_Elftree02:
				case ObjectType.Obj_Gnomebase01:
				case ObjectType.Obj_Gnomebase02:
				case ObjectType.Obj_Mill01:
				case ObjectType.Obj_Mill02:
				case ObjectType.Obj_Sawmill01:
				case ObjectType.Obj_Sawmill02:
				case ObjectType.Obj_Quarry01:
				case ObjectType.Obj_Quarry02:
				case ObjectType.Obj_Mine01:
				case ObjectType.Obj_Mine02:
				case ObjectType.Obj_HumoristHouse01:
				case ObjectType.Obj_HumoristHouse02:
					InfoUpgrade(obj);
					break;

				// Third-level buildings take the same upgrade path. For all but the humorist
				// house, InfoPanel then clears the need amounts, so only the reward is shown.
				case ObjectType.Obj_House03:
				case ObjectType.Obj_Elftree03:
				case ObjectType.Obj_Gnomebase03:
				case ObjectType.Obj_Mill03:
				case ObjectType.Obj_Sawmill03:
				case ObjectType.Obj_Quarry03:
				case ObjectType.Obj_Mine03:
				case ObjectType.Obj_HumoristHouse03:
					InfoUpgrade(obj);
					break;

				case ObjectType.Obj_Farm01:
				case ObjectType.Obj_Farm02:
				case ObjectType.Obj_Farm03:
				case ObjectType.Obj_Farm04:
					// A destroyed farm gets the build labels; an intact one gets the need/give
					// labels.
					if ((obj as Farm).isDestroyed)
					{
						InfoBuild(obj);
					}
					else
					{
						InfoGiveResources(obj);
					}
					break;

					#endregion

					#region Часто встречаемые ресурсы. Отображают количество получаемого ресурса.

				case ObjectType.Obst_Stone01:
				case ObjectType.Obst_Stone02:
				case ObjectType.Obst_Stone03:

				case ObjectType.Obst_Wood01:
				case ObjectType.Obst_Wood02:
				case ObjectType.Obst_Wood03:

				case ObjectType.Obj_Obst_Weed:
				case ObjectType.Obj_Magical_Tree:
					InfoGiveResources(obj);
					break;

					#endregion

					#region Мосты, ямы, болота. Требуют ресурсы на расчистку.

				case ObjectType.Obst_Swamp01:
				case ObjectType.Obst_Swamp02:
				case ObjectType.Obst_Swamp03:

				case ObjectType.Obst_Pit01:
				case ObjectType.Obst_Pit02:
				case ObjectType.Obst_Pit03:

				case ObjectType.Obst_Bridge01:
				case ObjectType.Obst_Bridge02:
				case ObjectType.Obst_Bridge03:

				case ObjectType.Res_Food:
				case ObjectType.Res_Wood:
				case ObjectType.Res_Stone:
				case ObjectType.Res_Gem:

				case ObjectType.Obst_Bridge04:
				case ObjectType.Obst_Slepyhead:
				case ObjectType.Obst_Waterlily:
				case ObjectType.Obst_Troll:
				case ObjectType.Obst_Fern01:
                case ObjectType.Object_Obst_Elfgates01:
                case ObjectType.Object_Obst_Elfgates02:
                case ObjectType.Item_MagicBerry:
                case ObjectType.Item_ArcherStand:
                case ObjectType.Item_PaperWithNotes:
                case ObjectType.Item_MagicMushroom:
                case ObjectType.Obj_OldMine:
					InfoGiveResources(obj);
					break;

					#endregion

					#region Buildings

				// Restorable buildings show a need-only panel while not restored and nothing once
				// restored. The water column instead shows while destroyed, and the portal while
				// not activated.
				case ObjectType.Obj_Ship:
					if (!(obj as Ship).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Object_Obj_Griffonnest:
					{
						if (!(obj as GriffNest).isRestore)
						{
							InfoNotGiveResources(obj);
						}
						break;
					}
				case ObjectType.Obj_DeadTree:
					if (!(obj as DeadTree).isRestored)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Castle:
					if (!(obj as Castle).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				// The garden tree shows a panel in every state except tree.
				case ObjectType.Obj_GardenTree:
					if ((obj as GardenTree).state != GardenTree.State.tree)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Stoneheadge:
					if (!(obj as Stoneheadge).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_WaterColumn:
					if ((obj as WaterColumn).isDestroyed)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_MagicTree:
					if (!(obj as MagicTree).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Behives:
					if (!(obj as Beehives).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_FishNet:
					if (!(obj as FishNet).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				// The tower shows its need-only panel in every state.
				case ObjectType.Obj_Tower:
					InfoNotGiveResources(obj);
					break;

				case ObjectType.Obj_Portal:
					if (!(obj as Portal).isActivated)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Cableway:
					if (!(obj as Cableway).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Wharf:
					if (!(obj as Wharf).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Altar:
					if (!(obj as Altar).isRestored)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Statue:
					if (!(obj as Statue).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Ziggurat:
					if (!(obj as RestoringBuilding).isRestore)
					{
						InfoNotGiveResources(obj);
					}
					break;

					#endregion
			}
		}

		/// <summary>
		/// Does nothing when no panel is shown. Otherwise it hides the panel and clears the
		/// reference, so a later call will not hide it again.
		/// </summary>
		public void HideInfoPanel()
		{
			if (currShowedPanel!=null)
			{
				currShowedPanel.Hide();
				currShowedPanel = null;
			}
		}

#region Какие панели показывать

		/// <summary>
		/// Picks the title key for a building place from the type it will build, so a place whose
		/// target is not listed shows no panel. Farms use the info name of their own type.
		/// </summary>
		private void InfoBuild(BaseMapObject obj)
		{
			if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				switch ((obj as BuildingArea).objToBuild)
				{
					case ObjectType.Obj_House01:
						InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Elftree01:
						InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Gnomebase01:
						InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Mill01:
						InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Sawmill01:
						InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Quarry01:
						InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_Mine01:
						InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
						break;
					case ObjectType.Obj_HumoristHouse01:
						InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
						break;
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Farm01 ||
				obj.ObjectType == ObjectType.Obj_Farm02 ||
				obj.ObjectType == ObjectType.Obj_Farm03 ||
				 obj.ObjectType == ObjectType.Obj_Farm04)
			{
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
			}
		}

		private void InfoUpgrade(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
		}

		private void InfoGiveResources(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
		}

		/// <summary>
		/// Need-only panel, so the give label is empty. Waterlily objects with additionalInfo_1 of
		/// 1, and ferns, get fixed title keys instead of the name derived from their type.
		/// </summary>
		private void InfoNotGiveResources(BaseMapObject obj)
		{
			if (obj.IsWaterlily && obj.additionalInfo_1 == 1)
			{
				InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", string.Empty);
			}
			else if(obj.IsFern)
			{
				InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", string.Empty);
			}
			else
			{
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", string.Empty);
			}
		}

		/// <summary>
		/// Контроллер текущего инфо-окна.
		/// </summary>
		private void InfoPanel(BaseMapObject obj, string titleLabel, string needlabel, string giveLabel)
		{
			// Hides the previous panel before anything else, so at most one panel is visible and
			// currShowedPanel can be replaced below.
			HideInfoPanel();
			// The available action for the object decides which costs GetResourcesAmountForAction
			// returns two lines below.
			objAction = GameLogicManager.I.GetAvailableAction(obj, true);
			// The caches persist between calls, so without these clears the amounts from the
			// previous object would add up with the new ones.
			resNeed.Clear();
			resGive.Clear();
			resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));
			if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				//Если строим новый дом, то показываем только награду за постройку.
				if ((obj as BuildingArea).objToBuild == ObjectType.Obj_House01
					|| (obj as BuildingArea).objToBuild == ObjectType.Obj_Gnomebase01
					|| (obj as BuildingArea).objToBuild == ObjectType.Obj_Elftree01)
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build));
				}
				else
				{
					// Other buildings on a place show what the finished building yields from work,
					// not its build reward.
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_House01
					|| obj.ObjectType == ObjectType.Obj_House02
					|| obj.ObjectType == ObjectType.Obj_Gnomebase01
					|| obj.ObjectType == ObjectType.Obj_Gnomebase02
					|| obj.ObjectType == ObjectType.Obj_Elftree01
					|| obj.ObjectType == ObjectType.Obj_Elftree02)
			{
				// obj.ObjectType + 1 is the next enum value, treated as the next level of the same
				// building, e.g. Obj_House01 + 1 as Obj_House02. If the level has it, the panel
				// shows the upgrade cost and the next level's build reward.
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Build));
				}
				else
				{
					// When the level has no next-level building, the cost is dropped and only the
					// current building's own build reward is shown.
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_House03
					|| obj.ObjectType == ObjectType.Obj_Gnomebase03
					|| obj.ObjectType == ObjectType.Obj_Elftree03)
			{
				// Top-level houses, gnome bases and elf trees show no cost, only their own build
				// reward.
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill01
					|| obj.ObjectType == ObjectType.Obj_Mill02
					|| obj.ObjectType == ObjectType.Obj_Sawmill01
					|| obj.ObjectType == ObjectType.Obj_Sawmill02
					|| obj.ObjectType == ObjectType.Obj_Quarry01
					|| obj.ObjectType == ObjectType.Obj_Quarry02
					|| obj.ObjectType == ObjectType.Obj_Mine01
					|| obj.ObjectType == ObjectType.Obj_Mine02)
			{
				// Production buildings follow the same next-level rule, but show work output
				// rather than build rewards.
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Work));
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill03
					|| obj.ObjectType == ObjectType.Obj_Sawmill03
					|| obj.ObjectType == ObjectType.Obj_Quarry03
					|| obj.ObjectType == ObjectType.Obj_Mine03)
			{
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			else if (obj.ObjectType == ObjectType.Obj_Farm01
				|| obj.ObjectType == ObjectType.Obj_Farm02
				|| obj.ObjectType == ObjectType.Obj_Farm03
				|| obj.ObjectType == ObjectType.Obj_Farm04)
			{
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			else if (((obj as Obstacle) != null) && ((obj as Obstacle).creator != ObjectType.Obj_None))
			{
				// Obstacles spawned by another object take their reward from that creator.
				// Altar-made ones use the altar table keyed by their own type; the rest use the
				// creator's production reward.
				if ((obj as Obstacle).creator == ObjectType.Obj_Altar)
				{
					resGive.AddResources(ObjectsDataManager.I.GetAltarReward(obj.ObjectType));
				}
				else
				{
					// objAction is overwritten only after the need amounts were computed, so the
					// cost shown still comes from the object's own available action.
					objAction = ActionType.Act_Res_Product;
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
				}
			}
			else
			{
				// All remaining objects take the reward the game logic gives for the available
				// action.
				resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
			}
			counter = 0;
			// Counts how many resource kinds have a positive cost. For example, food 5 and wood 3
			// with no stone or gem give 2, which selects panels[1].
			for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if (resNeed[i] > 0)
				{
					counter++;
				}
			}
			// With no cost at all the count would be 0, so it is raised to 1 and the first panel
			// is used. panels must hold at least as many entries as there can be resource kinds
			// with a cost.
			counter = Mathf.Max(counter, 1);
			currShowedPanel = panels[counter - 1];
			panels[counter - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive, obj.IsObstacle);
			// Positioning comes after currShowedPanel is set, because SetPosition reads that
			// panel's BaseSize.
			SetPosition(obj);
		}

#endregion

		#region Позиционирование мапок

		/// <summary>
		/// Places the container panelOffset above the object. It then clamps it so the panel's
		/// BaseSize box stays inside a screen nativeResolution.y high and that height times
		/// Camera.main.aspect wide, centred on the origin.
		/// </summary>
		private void SetPosition(BaseMapObject obj)
		{

			pos = obj.transform.position;
			pos += panelOffset;
			// z comes from the container, so only x and y follow the object.
			pos.z = panelsContainer.position.z;

			//подгон под экран
			if (pos.x - currShowedPanel.BaseSize.x / 2 < -nativeResolution.y/2 * Camera.main.aspect)
			{
				// Example: with nativeResolution.y 768 and aspect 4/3, the half width is 512. A
				// panel 300 wide centred at x -450 would reach -600, so x becomes -512 + 150 =
				// -362.
				pos.x = -nativeResolution.y / 2 * Camera.main.aspect + currShowedPanel.BaseSize.x / 2;
			}
			if (pos.x + currShowedPanel.BaseSize.x / 2 > nativeResolution.y / 2 * Camera.main.aspect)
			{
				pos.x = nativeResolution.y / 2 * Camera.main.aspect - currShowedPanel.BaseSize.x / 2;
			}
			// Vertical clamping works the same way against half of nativeResolution.y. Because the
			// low-side check runs first, a panel taller than the screen ends up aligned to the
			// top, and one wider than it to the right edge.
			if (pos.y - currShowedPanel.BaseSize.y / 2 < -nativeResolution.y/2)
			{
				pos.y = -nativeResolution.y / 2 + currShowedPanel.BaseSize.y / 2;
			}
			if (pos.y + currShowedPanel.BaseSize.y / 2 > nativeResolution.y / 2)
			{
				pos.y = nativeResolution.y / 2 - currShowedPanel.BaseSize.y / 2;
			}

			// The whole container moves, so every panel under it shares this position.
			panelsContainer.transform.position = pos;
		}

		#endregion
	}
}
