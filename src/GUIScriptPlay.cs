using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The play screen: the player adds force objects to the loaded level and plays it. In EditMode
/// (a custom level being built) the editor's parts, Save and Reset are offered too.
/// </summary>
public class GUIScriptPlay : MonoBehaviour
{
    public GameObject SoftRigidPivot;
    public GameObject LocalPivot;
    public GameObject GlobalPivot;

    public GameObject HorizontalBar2;
    public GameObject HorizontalBar3;
    public GameObject HorizontalBar4;
    public GameObject HorizontalBar5;

    public GameObject VerticalBar2;
    public GameObject VerticalBar3;
    public GameObject VerticalBar4;
    public GameObject VerticalBar5;

    public GameObject Pulley2;
    public GameObject Pulley3;
    public GameObject Pulley4;
    public GameObject Pulley5;

    public GameObject Pan;
    public GameObject Fan;
    public GameObject Rocket;
    public GameObject Balloon;

    /// <summary>
    /// Panel with a ForceObjectInterfaceScript, opened on the selected force object.
    /// </summary>
    public GameObject ForceObjectInterface;
    /// <summary>
    /// Prompt with a WinLooseInterface, shown when the level ends.
    /// </summary>
    public GameObject WinLoosePrompt;

    public bool EditMode;

    public WBForceObjectScript _selectedItem;

    public enum CurrentMenuEnum
    {
        None,
        DeletionMode,
        PositionningMode
    }

    public enum GUIState
    {
        None,
        SelectedItem,
        PinchMode,
        EndLevel
    }

    public CurrentMenuEnum CurrentMenu { get; set; }
    public GUIState CurrentState { get; set; }
    public static bool ChangedSinceLastSolve { get; set; }

    /// <summary>
    /// EditMode of the scene's play screen, false when the scene has none.
    /// </summary>
    public static bool EditModeStatic
    {
        get { return FindSceneObjectsOfType(typeof(GUIScriptPlay)).Cast<GUIScriptPlay>().Any(play => play.EditMode); }
    }

    /// <summary>
    /// Button text of the open submenu, null when none is open.
    /// </summary>
    private string _subMenu;
    private GameObject _prompt;
    private bool _nextLevel;
    private int _zMin;
    private int _zMax;

    public void OnGUI()
    {
        if (CurrentState == GUIState.None && CurrentMenu == CurrentMenuEnum.None)
        {
            var menus = EditMode ? new[] { "HorizontalBars", "VerticalBars", "Pulleys", "Anchors", "Objects" } : new[] { "Objects" };
            GUILayout.BeginArea(new Rect(10, 10, 150, 260));
            foreach (var menu in menus)
            {
                if (GUILayout.Button(menu))
                {
                    _subMenu = menu;
                }
            }
            if (GUILayout.Button("Delete"))
            {
                CurrentMenu = CurrentMenuEnum.DeletionMode;
                gameObject.AddComponent<DeleteOnClick>();
            }
            if (GUILayout.Button("Play"))
            {
                PlayLevel();
            }
            if (EditMode && GUILayout.Button("Save Current Level"))
            {
                SaveLevel();
            }
            if (EditMode && GUILayout.Button("Reset Level"))
            {
                CleanScene();
                LoadScenePlay.ResetLevel();
            }
            GUILayout.EndArea();

            GameObject prefab = null;
            GUILayout.BeginArea(new Rect(170, 20 + 25 * System.Array.IndexOf(menus, _subMenu), 100, 100));
            switch (_subMenu)
            {
                case "HorizontalBars":
                    prefab = Choose(new[] { "HorizontalBar2", "HorizontalBar3", "HorizontalBar4", "HorizontalBar5" }, HorizontalBar2, HorizontalBar3, HorizontalBar4, HorizontalBar5);
                    break;
                case "VerticalBars":
                    prefab = Choose(new[] { "VerticalBar2", "VerticalBar3", "VerticalBar4", "VerticalBar5" }, VerticalBar2, VerticalBar3, VerticalBar4, VerticalBar5);
                    break;
                case "Pulleys":
                    prefab = Choose(new[] { "Pulley2", "Pulley3", "Pulley4", "Pulley5" }, Pulley2, Pulley3, Pulley4, Pulley5);
                    break;
                case "Anchors":
                    prefab = Choose(new[] { "FixedPivot", "GlobalPivot", "LocalPivot" }, SoftRigidPivot, GlobalPivot, LocalPivot);
                    break;
                case "Objects":
                    prefab = Choose(new[] { "Pan", "Fan", "Balloon", "Rocket" }, Pan, Fan, Balloon, Rocket);
                    break;
            }
            GUILayout.EndArea();

            // As in GUIScript, the chosen piece follows the mouse and TryToAddOnRelease places it,
            // then calls CheckMaxObjects.
            if (prefab != null)
            {
                _subMenu = null;
                CurrentMenu = CurrentMenuEnum.PositionningMode;
                var go = (GameObject)SoundManager.InstanciateAndSetVolume(prefab);
                go.AddComponent<FollowMouseSnapOnGrid>();
                (go.AddComponent<TryToAddOnRelease>())._situatedObject = go.GetComponent<WBSituatedObjectScript>();
            }
        }
        else if (CurrentState == GUIState.SelectedItem && _selectedItem != null)
        {
            // The panel's end cube deselects; these buttons work as GUIScript's.
            GUILayout.BeginArea(new Rect(10, 10, 150, 210));
            if (_selectedItem is WBOrientedForceObjectScript && GUILayout.Button("Rotate Force Object"))
            {
                ((WBOrientedForceObjectScript)_selectedItem).Data.ChangeOrientation();
            }
            if (GUILayout.Button("Free Object"))
            {
                _selectedItem.Data.Fixed = false;
            }
            if (GUILayout.Button("+"))
            {
                _selectedItem.Data.Fixed = true;
                _selectedItem.Data.ForceValue += 1;
            }
            if (GUILayout.Button("-"))
            {
                _selectedItem.Data.Fixed = true;
                _selectedItem.Data.ForceValue -= 1;
            }
            GUILayout.EndArea();
        }
        else if (CurrentState == GUIState.EndLevel && _nextLevel && GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 2 + 20, 150, 20), "Next Level"))
        {
            LoadScenePlay.NextLevel();
            Application.LoadLevel("WBPlayScene");
        }

        if (GUI.Button(new Rect(Screen.width - 150, Screen.height - 50, 150, 50), "Back"))
        {
            Application.LoadLevel("WBChoosePlayLevel");
        }
    }

    /// <summary>
    /// Draws a RepeatButton per name and returns the prefab of the one held, if any.
    /// </summary>
    private static GameObject Choose(string[] names, params GameObject[] prefabs)
    {
        GameObject chosen = null;
        for (int i = 0; i < names.Length; i++)
        {
            if (GUILayout.RepeatButton(names[i]))
            {
                chosen = prefabs[i];
            }
        }
        return chosen;
    }

    /// <summary>
    /// Called after a piece is placed, and with null after a deletion: closes the menu.
    /// </summary>
    public void CheckMaxObjects(GameObject placed)
    {
        CurrentMenu = CurrentMenuEnum.None;
        ChangedSinceLastSolve = true;
    }

    /// <summary>
    /// Whether the structure balances with the force objects' current values and ranges.
    /// </summary>
    public bool TestSolution()
    {
        return Solve(false) != -1;
    }

    /// <summary>
    /// Solves the structure under the initial pivot as GUIScript.TrySolveMin and TrySolveMax do,
    /// and returns the absolute total of forces, or -1 when nothing balances it.
    /// </summary>
    private static int Solve(bool max)
    {
        int idmax = 0;
        var finder = new WBSolutionFinder.SolutionFinder() { Max = max };
        if (finder.FindBestSolutionWithReducedCases(InitialPivot().GetForcesList(new List<List<WBForce>>() { new List<WBForce>() }, 0, ref idmax)))
        {
            return Mathf.Abs(finder.ZOptimal);
        }
        return -1;
    }

    private static WBInitialGlobalPivot InitialPivot()
    {
        return ((WBInitialGlobalPivotScript)FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
    }

    /// <summary>
    /// A balanced structure is held still and counts as a win; an unbalanced one is let turn and
    /// falls apart. Either way the structure starts and the prompt is shown.
    /// </summary>
    private void PlayLevel()
    {
        var gpivot = InitialPivot();
        var total = Solve(false);
        if (total != -1)
        {
            gpivot.Accept(new PivotRigidifierVisitor());
            WBProfileManager.Instance.UpdateStatusWithWin(total);
            _nextLevel = WBProfileManager.Instance.NextLevelUnlocked();
        }
        else
        {
            _nextLevel = false;
            gpivot.Accept(new PivotDeRigidifierVisitor());
            WBProfileManager.Instance.UpdateStatusWithLoss();
            StartCoroutine(ExplodeConstruction.Instance.DestroyPivots());
        }
        gpivot.StartRecursively();
        CurrentState = GUIState.EndLevel;
        _prompt = (GameObject)Instantiate(WinLoosePrompt);
    }

    /// <summary>
    /// As GUIScript.SaveLevel: solves again only when the scene changed, and saves only when the
    /// structure balances.
    /// </summary>
    private void SaveLevel()
    {
        if (ChangedSinceLastSolve)
        {
            _zMin = Solve(false);
            _zMax = Solve(true);
            ChangedSinceLastSolve = false;
        }
        if (_zMin != -1)
        {
            LoadScenePlay.SaveLevel(new WBDataRoot() { WBTree = InitialPivot(), ZMin = _zMin, ZMax = _zMax });
        }
    }

    /// <summary>
    /// Clears the scene as GUIScript does, before a level is rebuilt, and marks it changed.
    /// </summary>
    private static void CleanScene()
    {
        GUIScript.CleanScene();
        ChangedSinceLastSolve = true;
    }

    public void Awake()
    {
        // Custom levels are built in the play scene.
        EditMode = LoadScenePlay.CurrentLevel.StartsWith("custom");
    }

    public void Start()
    {
        ChangedSinceLastSolve = true;
    }

    public void Update()
    {
        // The prompt destroys itself on Retry, and the level is then restored from the snapshot
        // taken when it was loaded.
        if (CurrentState == GUIState.EndLevel && _prompt == null)
        {
            ExplodeConstruction.Instance.ExplodeScene = false;
            CleanScene();
            LoadScenePlay.LoadTempLevel();
            CurrentState = GUIState.None;
        }
        if (CurrentState != GUIState.None || _selectedItem != null)
        {
            return;
        }
        if (Input.touchCount == 2)
        {
            Camera.mainCamera.gameObject.AddComponent<PinchScript>();
            CurrentState = GUIState.PinchMode;
        }
        else if (CurrentMenu == CurrentMenuEnum.None && Input.GetMouseButtonDown(0))
        {
            // Picks the force object whose occupied grid cells hold the clicked cell, on a plane
            // at the object's depth, as GUIScript.Update does.
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            var item = FindSceneObjectsOfType(typeof(WBForceObjectScript)).Cast<WBForceObjectScript>().FirstOrDefault(obj =>
            {
                var distance = 0f;
                if (!new Plane(Vector3.back, obj.transform.position.z).Raycast(ray, out distance))
                {
                    return false;
                }
                var hit = ray.GetPoint(distance);
                return obj.Data.OccupiedPuts.Any(put => put.x == Mathf.RoundToInt(hit.x) && put.y == Mathf.RoundToInt(hit.y));
            });
            if (item != null)
            {
                ChangedSinceLastSolve = true;
                var before = Camera.mainCamera.transform.position;
                _selectedItem = item;
                CurrentState = GUIState.SelectedItem;
                var zoomc = Camera.mainCamera.gameObject.AddComponent<AdditiveZoomCameraScript>();
                zoomc.Initialize();
                // Pans are framed one unit lower; every object is viewed from 2 units in front.
                zoomc.ZoomTargetPos = item.transform.position + new Vector3(0, item is WBPanScript ? -1 : 0, -2);
                zoomc.IsAdditive = false;
                zoomc.ZoomTime = 0.8f;
                zoomc.ZoomLayer = 4;
                zoomc.IgnoreBounds = true;
                zoomc.StartCoroutine(zoomc.Zoom());
                var panel = ((GameObject)Instantiate(ForceObjectInterface)).GetComponent<ForceObjectInterfaceScript>();
                panel.SelectedObject = item.Data;
                panel.OriginalPosition = before;
                panel._playerMode = !EditMode;
                panel.InitializeGUI();
            }
        }
    }
}
