/*
 * Draws the level editor's immediate-mode GUI and handles its mouse and touch input. It spawns
 * prefab pieces into a positioning mode, and it opens an edit panel where a selected force
 * object's value can be locked and stepped. It also runs a minimising and a maximising solve over
 * the force tree, either to save the level with both bounds or to write the solver results back
 * onto the scene's force objects. Solver results and bounds live in static fields shared by every
 * instance. The static ChangedSinceLastSolve flag marks them stale; Start, CleanScene and
 * selecting a force object set it, and TrySolve clears it. Saving, loading a solution, starting
 * and stopping all take the first WBInitialGlobalPivotScript in the scene and work from its data
 * tree.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GUIScript : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the inspector. OnGUI passes each one to
    /// SoundManager.InstanciateAndSetVolume when its submenu button is pressed; SoftRigidPivot is
    /// the one spawned by the button labelled FixedPivot.
    /// </summary>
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
    /// Camera position recorded in Update just before zooming onto a selected force object. The End
    /// Edition button zooms back to it.
    /// </summary>
    public Vector3 BeforeZoomOnSelectedObject { get; set; }

    /// <summary>
    /// Update sets this together with CurrentState = SelectedItem, and End Edition clears it.
    /// Update ignores clicks while it is non-null.
    /// </summary>
    public WBForceObjectScript _selectedItem;

    /// <summary>
    /// Best solvers from the last minimising and maximising passes. They start as fresh Solver
    /// instances, so they are non-null before any solve has run. Each pass nulls its field first
    /// and then stores finder.GoodSolution. CheckSolution and the load methods test these fields
    /// only for null.
    /// </summary>
    private static PLNELibrary.Solver _solverMin = new PLNELibrary.Solver();
    private static PLNELibrary.Solver _solverMax = new PLNELibrary.Solver();
    /// <summary>
    /// Solved objective bounds, shown in the top labels and saved as ZMin and ZMax. Start sets both
    /// to -1, and failed passes also write -1.
    /// </summary>
    private static int Min { get; set; }
    private static int Max { get; set; }

    /// <summary>
    /// Which piece submenu is open beside the main button column. Each value matches one main-menu
    /// button.
    /// </summary>
    public enum CurrentSubmenuEnum
    {
        None,
        HorizontalBars,
        VerticalBars,
        Pulleys,
        Anchors,
        Objects
    }

    /// <summary>
    /// OnGUI draws the main and right-hand menus only while this is None, and Update only picks
    /// objects while it is None. Entering DeletionMode or PositionningMode therefore hides both
    /// menus.
    /// </summary>
    public enum CurrentMenuEnum
    {
        None,
        DeletionMode,
        PositionningMode
    }

    /// <summary>
    /// PinchMode is set by Update on a two-finger touch. In that state neither OnGUI branch draws
    /// anything, so only the Back button stays on screen.
    /// </summary>
    public enum GUIState
    {
        None,
        SelectedItem,
        PinchMode
    }

    public CurrentSubmenuEnum CurrentSubMenu { get; set; }
    public CurrentMenuEnum CurrentMenu { get; set; }
    public GUIState CurrentState { get; set; }
    public static bool ChangedSinceLastSolve { get; set; }

    /// <summary>
    /// Unity may call this several times per frame, once per GUI event. A Button returns true only
    /// on the event where the click completes, so each branch acts once per click. What gets drawn
    /// depends on CurrentState first and then on CurrentMenu.
    /// </summary>
    public void OnGUI()
    {
        if (CurrentState == GUIState.None)
        {
            if (CurrentMenu == CurrentMenuEnum.None)
            {
                // A column 100 pixels wide and 210 tall, holding the eight main buttons.
                GUILayout.BeginArea(new Rect(10,10,100,210));
                if (GUILayout.Button("HorizontalBars"))
                {
                    CurrentSubMenu = CurrentSubmenuEnum.HorizontalBars;
                }
                if (GUILayout.Button("VerticalBars"))
                {
                    CurrentSubMenu = CurrentSubmenuEnum.VerticalBars;
                }
                if (GUILayout.Button("Pulleys"))
                {
                    CurrentSubMenu = CurrentSubmenuEnum.Pulleys;
                }
                if (GUILayout.Button("Anchors"))
                {
                    CurrentSubMenu = CurrentSubmenuEnum.Anchors;
                }
                if (GUILayout.Button("Objects"))
                {
                    CurrentSubMenu = CurrentSubmenuEnum.Objects;
                }
                // Deletion adds a DeleteOnClick component to this GameObject. Because CurrentMenu
                // is no longer None, the whole menu disappears on the next OnGUI call.
                if (GUILayout.Button("Delete"))
                {
                    CurrentMenu = CurrentMenuEnum.DeletionMode;
                    gameObject.AddComponent<DeleteOnClick>();
                }

                // Start and Stop call into the global pivot's tree recursively; see
                // StartSimulation and StopSimulation.
                if (GUILayout.Button("Start"))
                {
                    StartSimulation();
                }
                if (GUILayout.Button("Stop"))
                {
                    StopSimulation();
                }

                GUILayout.EndArea();

                // Receives the piece spawned by whichever submenu button was pressed during this
                // OnGUI call, or stays null.
                Object obj = null;

                switch (CurrentSubMenu)
                {
                    // RepeatButton reports true while the pointer is held, so the piece is spawned
                    // on press rather than on release. Switching CurrentMenu to PositionningMode
                    // stops the menus from being drawn on later calls, so one press spawns one
                    // piece and not one per event.
                    case CurrentSubmenuEnum.HorizontalBars:
                        // Each submenu area sits 25 pixels lower than the last (20, 45, 70, 95,
                        // 120), one step per main-menu button, so it lines up with the button that
                        // opened it.
                        GUILayout.BeginArea(new Rect(120, 20, 100, 100));
                        if (GUILayout.RepeatButton("HorizontalBar2"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(HorizontalBar2);
                        }
                        if (GUILayout.RepeatButton("HorizontalBar3"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(HorizontalBar3);
                        }
                        if (GUILayout.RepeatButton("HorizontalBar4"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(HorizontalBar4);
                        }
                        if (GUILayout.RepeatButton("HorizontalBar5"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(HorizontalBar5);
                        }
                        GUILayout.EndArea();
                        break;

                    case CurrentSubmenuEnum.VerticalBars:
                        GUILayout.BeginArea(new Rect(120, 45, 100, 100));
                        if (GUILayout.RepeatButton("VerticalBar2"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(VerticalBar2);
                        }
                        if (GUILayout.RepeatButton("VerticalBar3"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(VerticalBar3);
                        }
                        if (GUILayout.RepeatButton("VerticalBar4"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(VerticalBar4);
                        }
                        if (GUILayout.RepeatButton("VerticalBar5"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(VerticalBar5);
                        }
                        GUILayout.EndArea();
                        break;

                    case CurrentSubmenuEnum.Pulleys:
                        GUILayout.BeginArea(new Rect(120, 70, 100, 100));
                        if (GUILayout.RepeatButton("Pulley2"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Pulley2);
                        }
                        if (GUILayout.RepeatButton("Pulley3"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Pulley3);
                        }
                        if (GUILayout.RepeatButton("Pulley4"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Pulley4);
                        }
                        if (GUILayout.RepeatButton("Pulley5"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Pulley5);
                        }
                        GUILayout.EndArea();
                        break;

                    // The anchors submenu has three entries; the others have four.
                    case CurrentSubmenuEnum.Anchors:
                        GUILayout.BeginArea(new Rect(120, 95, 100, 100));
                        if (GUILayout.RepeatButton("FixedPivot"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(SoftRigidPivot);
                        }
                        if (GUILayout.RepeatButton("GlobalPivot"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(GlobalPivot);
                        }
                        if (GUILayout.RepeatButton("LocalPivot"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(LocalPivot);
                        }
                        GUILayout.EndArea();
                        break;

                    case CurrentSubmenuEnum.Objects:
                        GUILayout.BeginArea(new Rect(120, 120, 100, 100));
                        if (GUILayout.RepeatButton("Pan"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Pan);
                        }
                        if (GUILayout.RepeatButton("Fan"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Fan);
                        }
                        if (GUILayout.RepeatButton("Balloon"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Balloon);
                        }
                        if (GUILayout.RepeatButton("Rocket"))
                        {
                            CurrentSubMenu = CurrentSubmenuEnum.None;
                            CurrentMenu = CurrentMenuEnum.PositionningMode;
                            obj = SoundManager.InstanciateAndSetVolume(Rocket);
                        }
                        GUILayout.EndArea();
                        break;

                    default:
                        break;
                }

                // The cast to GameObject throws InvalidCastException if the instantiated Object is
                // anything else. The new piece gets FollowMouseSnapOnGrid and TryToAddOnRelease,
                // and the latter is handed the piece's own WBSituatedObjectScript.
                if (obj != null)
                {
                    var go = (GameObject)obj;
                    go.AddComponent<FollowMouseSnapOnGrid>();
                    (go.AddComponent<TryToAddOnRelease>())._situatedObject = go.GetComponent<WBSituatedObjectScript>();
                }

                // Anchored to the bottom-right corner. On a 1024×768 screen it spans x 874 to 1024
                // and y 548 to 758.
                GUILayout.BeginArea(new Rect(Screen.width - 150, Screen.height-220, 150, 210));

                if (GUILayout.Button("Save Current Level"))
                {
                    SaveLevel();
                }
                if (GUILayout.Button("Load Minimum Values"))
                {
                    LoadSolutionMin();
                }
                if (GUILayout.Button("Load Maximum Values"))
                {
                    LoadSolutionMax();
                }
                if (GUILayout.Button("Load Level"))
                {
                    LoadLevel();
                }
                if (GUILayout.Button("Reset Level"))
                {
                    ResetLevel();
                }
                if (GUILayout.Button("Return To Menu"))
                {
                    // Application.LoadLevel switches to the named scene, which destroys this
                    // scene's objects.
                    Application.LoadLevel("WBChooseEditLevel");
                }

                GUILayout.EndArea();

                // Both labels read -1 until a solve succeeds, because Start and failed passes set
                // that value.
                GUI.Label(new Rect(200,0,150,50), "Max : "+Max);
                GUI.Label(new Rect(200,50,150,50), "Min : "+Min);
            }

        }
        else if (CurrentState == GUIState.SelectedItem)
        {
            // Edit panel for the object chosen in Update. Nothing inside it is drawn if
            // _selectedItem is null.
            GUILayout.BeginArea(new Rect(10, 10, 400, 410));

            GUILayout.BeginVertical();

            if (_selectedItem != null)
            {
                // Only oriented force objects get a rotate button, which calls ChangeOrientation
                // on their data.
                if (_selectedItem is WBOrientedForceObjectScript)
                {
                    if(GUILayout.Button("Rotate Force Object"))
                    {
                        ((WBOrientedForceObjectScript)_selectedItem).Data.ChangeOrientation();
                    }
                }

                GUILayout.BeginHorizontal();
                // Shows the current ForceValue whether or not it is locked.
                GUILayout.Label(string.Format("Locked Value : {0}", _selectedItem.Data.ForceValue));
                // Clears Fixed and leaves ForceValue as it is.
                if (GUILayout.Button("Free Object"))
                {
                    _selectedItem.Data.Fixed = false;
                }

                GUILayout.BeginVertical();
                // Both steps lock the object by setting Fixed first, then change ForceValue by
                // one. No bound is applied here, so the value can go below zero.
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
                GUILayout.EndVertical();
                GUILayout.EndHorizontal();

                // Zooms the camera back, non-additively over 0.8 seconds on zoom layer 4, to the
                // position saved when the object was selected. It then clears the selection so
                // Update resumes picking. The zoom component is created fresh on every exit.
                if (GUILayout.Button("End Edition"))
                {
                    CurrentState = GUIState.None;
                    var zoomc = Camera.mainCamera.gameObject.AddComponent<AdditiveZoomCameraScript>();
                    zoomc.Initialize();
                    zoomc.ZoomTargetPos = BeforeZoomOnSelectedObject;
                    zoomc.IsAdditive = false;
                    zoomc.ZoomTime = 0.8f;
                    zoomc.ZoomLayer = 4;
                    zoomc.IgnoreBounds = true;
                    zoomc.StartCoroutine(zoomc.Zoom());
                    _selectedItem = null;
                }
            }
            GUILayout.EndVertical();

            GUILayout.EndArea();
        }

        // Drawn outside both state branches, so it is available in every state, including
        // PinchMode.
        if (GUI.Button(new Rect(Screen.width - 150, Screen.height - 50, 150, 50), "Back"))
        {
            Application.LoadLevel("WBPlayOrEditScene");
        }
    }

    /// <summary>
    /// First() throws InvalidOperationException if the scene holds no WBInitialGlobalPivotScript.
    /// The level is written only when CheckSolution succeeds, with the current Min and Max as ZMin
    /// and ZMax.
    /// </summary>
    private void SaveLevel()
    {
        var gpivot = ((WBInitialGlobalPivotScript)FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
        if (CheckSolution(gpivot))
        {
            var dataroot = new WBDataRoot() { WBTree = gpivot };
            dataroot.ZMax = Max;
            dataroot.ZMin = Min;
            LoadSceneEditor.SaveLevel(dataroot);
        }
    }

    /// <summary>
    /// Solves again only when the flag is set, then judges success by _solverMin alone. A failed
    /// maximising pass does not block saving; in that case Max is saved as -1.
    /// </summary>
    private bool CheckSolution(WBInitialGlobalPivot gpivot)
    {
        if (ChangedSinceLastSolve)
        {
            TrySolve(gpivot);
        }

        if (_solverMin != null)
            return true;

        Max = -1;
        Min = -1;

        return false;
    }

    /// <summary>
    /// Gathers the tree's forces starting from a list that holds one empty list, an index of 0 and
    /// an id counter of 0 passed by ref. It then runs the finder in its default mode. On success
    /// Min is the absolute value of ZOptimal; for example, a ZOptimal of -7 stores 7.
    /// </summary>
    private static void TrySolveMin(WBInitialGlobalPivot gpivot)
    {
        int idmax = 0;
        // Nulling the field first means that if GetForcesList or the finder throws, _solverMin
        // stays null and CheckSolution reports failure. GoodSolution is stored whether or not the
        // search succeeded.
        _solverMin = null;
        var forces = gpivot.GetForcesList(new List<List<WBForce>>() { new List<WBForce>() }, 0, ref idmax);
        var finder = new WBSolutionFinder.SolutionFinder();
        if (finder.FindBestSolutionWithReducedCases(forces))
        {
            Min = Mathf.Abs(finder.ZOptimal);
        }else
        {
            Max = -1;
            Min = -1;
        }
        _solverMin = finder.GoodSolution;
    }

    /// <summary>
    /// Same as TrySolveMin but with finder.Max set to true. A failure here resets only Max and
    /// leaves Min untouched.
    /// </summary>
    private static void TrySolveMax(WBInitialGlobalPivot gpivot)
    {
        int idmax = 0;
        _solverMax = null;
        var forces = gpivot.GetForcesList(new List<List<WBForce>>() { new List<WBForce>() }, 0, ref idmax);
        var finder = new WBSolutionFinder.SolutionFinder();
        finder.Max = true;
        if (finder.FindBestSolutionWithReducedCases(forces))
        {
            Max = Mathf.Abs(finder.ZOptimal);
        }
        else
        {
            Max = -1;
        }
        _solverMax = finder.GoodSolution;
    }

    /// <summary>
    /// Min runs before Max. A failing min pass sets both bounds to -1, a failing max pass Max only.
    /// ChangedSinceLastSolve is cleared only after both passes return.
    /// </summary>
    private static void TrySolve(WBInitialGlobalPivot gpivot)
    {
        TrySolveMin(gpivot);
        TrySolveMax(gpivot);
        ChangedSinceLastSolve = false;
    }

    /// <summary>
    /// Refreshes a stale solution, then copies each force object's value from the minimising
    /// solver's Results. If IdX is present and nonzero, its value wins. Otherwise IdY is used if
    /// present, even when it is zero. Otherwise the value becomes 0. For example, Results {IdX: 0,
    /// IdY: 3} gives 3, {IdX: 5} gives 5, and neither key gives 0. It returns true in every case.
    /// </summary>
    private static bool LoadSolutionMin()
    {
        var gpivot = ((WBInitialGlobalPivotScript) FindSceneObjectsOfType(typeof (WBInitialGlobalPivotScript)).First()).Data;
        if(ChangedSinceLastSolve)
        {
            TrySolve(gpivot);
        }

        var allobjs = (WBForceObjectScript[]) FindSceneObjectsOfType(typeof (WBForceObjectScript));

        // If the last minimising pass left no solver, no force object is changed.
        if (_solverMin != null)
        {
            var solver = _solverMin;
            foreach (var force in allobjs)
            {
                if (solver.Results.ContainsKey(force.Data.IdX) && solver.Results[force.Data.IdX] != 0)
                {
                    force.Data.ForceValue = (int) solver.Results[force.Data.IdX];
                }
                else if (solver.Results.ContainsKey(force.Data.IdY))
                {
                    force.Data.ForceValue = (int) solver.Results[force.Data.IdY];
                }
                else
                {
                    force.Data.ForceValue = 0;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Mirror of LoadSolutionMin that reads _solverMax instead. The same IdX-then-IdY-then-0 order
    /// applies.
    /// </summary>
    private static bool LoadSolutionMax()
    {
        var gpivot = ((WBInitialGlobalPivotScript)FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
        if (ChangedSinceLastSolve)
        {
            TrySolve(gpivot);
        }

        var allobjs = (WBForceObjectScript[])FindSceneObjectsOfType(typeof(WBForceObjectScript));

        if (_solverMax != null)
        {
            var solver = _solverMax;
            foreach (var force in allobjs)
            {
                if (solver.Results.ContainsKey(force.Data.IdX) && solver.Results[force.Data.IdX] != 0)
                {
                    force.Data.ForceValue = (int)solver.Results[force.Data.IdX];
                }
                else if (solver.Results.ContainsKey(force.Data.IdY))
                {
                    force.Data.ForceValue = (int)solver.Results[force.Data.IdY];
                }
                else
                {
                    force.Data.ForceValue = 0;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a new list with a new WBForce built from each element. This lets recursive branches
    /// change coefficients without touching the caller's list objects.
    /// </summary>
    private static List<WBForce> CopyListForce(List<WBForce> list)
    {
        return list.Select(force => new WBForce(force)).ToList();
    }

    /// <summary>
    /// Takes the first force that is not a force object, has no X.OppId (-1), is not yet Decomposed
    /// and is not global. It branches over the four sign pairs (1,1), (1,-1), (-1,1) and (-1,-1)
    /// for its X and Y coefficients, and recurses on a copy for each pair. If every recursive call
    /// finds and splits the next such force, two qualifying forces give 4 × 4 = 16 cases.
    /// </summary>
    private static List<List<List<WBForce>>> ForcesCasesListGenerator(List<List<WBForce>> miniliste)
    {
        var retour = new List<List<List<WBForce>>>();

        foreach (var solid in miniliste)
        {
            foreach (var fo in solid)
            {
                var f = fo;
                if (!f.ForceObject && f.X.OppId == -1 && !f.Decomposed && !f.IsGlobal)
                {
                    // Decomposed is set before any copies are taken, so every copy made below
                    // comes from a list in which this force is already marked.
                    f.Decomposed = true;
                    f.X.Coeff = 1;
                    f.Y.Coeff = 1;
                    // All is used only to visit every force, since the lambda always returns true.
                    // Any force whose X.OppId points at this force's X.Id gets the negated
                    // coefficients. For example, f at (1,-1) gives its partner (-1,1).
                    miniliste.All(solidforce => solidforce.All(force =>
                                                                {
                                                                    if (force.X.OppId == f.X.Id)
                                                                    {
                                                                        force.X.Coeff = -f.X.Coeff;
                                                                        force.Y.Coeff = -f.Y.Coeff;
                                                                    }
                                                                    return true;
                                                                }));
                    // The copy is taken after the partner coefficients are set, so each branch
                    // captures one consistent sign assignment. The next assignment can then
                    // overwrite the originals.
                    retour.AddRange(
                        ForcesCasesListGenerator(
                            miniliste.Select(l => CopyListForce(l)).ToList()));
                    f.X.Coeff = 1;
                    f.Y.Coeff = -1;
                    miniliste.All(solidforce => solidforce.All(force =>
                                                                {
                                                                    if (force.X.OppId == f.X.Id)
                                                                    {
                                                                        force.X.Coeff = -f.X.Coeff;
                                                                        force.Y.Coeff = -f.Y.Coeff;
                                                                    }
                                                                    return true;
                                                                }));
                    retour.AddRange(
                        ForcesCasesListGenerator(
                            miniliste.Select(l => CopyListForce(l)).ToList()));
                    f.X.Coeff = -1;
                    f.Y.Coeff = 1;
                    miniliste.All(solidforce => solidforce.All(force =>
                                                                {
                                                                    if (force.X.OppId == f.X.Id)
                                                                    {
                                                                        force.X.Coeff = -f.X.Coeff;
                                                                        force.Y.Coeff = -f.Y.Coeff;
                                                                    }
                                                                    return true;
                                                                }));
                    retour.AddRange(
                        ForcesCasesListGenerator(
                            miniliste.Select(l => CopyListForce(l)).ToList()));
                    f.X.Coeff = -1;
                    f.Y.Coeff = -1;
                    miniliste.All(solidforce => solidforce.All(force =>
                                                                {
                                                                    if (force.X.OppId == f.X.Id)
                                                                    {
                                                                        force.X.Coeff = -f.X.Coeff;
                                                                        force.Y.Coeff = -f.Y.Coeff;
                                                                    }
                                                                    return true;
                                                                }));
                    retour.AddRange(ForcesCasesListGenerator(
                                        miniliste.Select(l => CopyListForce(l)).ToList()));

                    // Returns right after the first qualifying force. Any later forces are handled
                    // only inside the recursive calls.
                    return retour;
                }
            }
        }

        // With no qualifying force, the unchanged input is returned as the single case.
        if (retour.Count() == 0)
        {
            retour.Add(miniliste);
        }

        return retour;
    }

    /// <summary>
    /// Clears the scene through CleanScene before LoadSceneEditor rebuilds it, which also marks the
    /// solution stale.
    /// </summary>
    private void LoadLevel()
    {
        CleanScene();
        LoadSceneEditor.LoadLevel();
    }

    /// <summary>
    /// Same sequence as LoadLevel, but ends with LoadSceneEditor.ResetLevel.
    /// </summary>
    private void ResetLevel()
    {
        CleanScene();
        LoadSceneEditor.ResetLevel();
    }

    /// <summary>
    /// Destroys every situated object in the scene, so the next save solves the rebuilt one.
    /// Destroy takes effect at the end of the frame, so the objects still exist for the rest of
    /// this call.
    /// </summary>
    internal static void CleanScene()
    {
        // The flag is set before anything is destroyed.
        ChangedSinceLastSolve = true;
        var presItemObjs = FindSceneObjectsOfType(typeof(WBSituatedObjectScript)).Cast<WBSituatedObjectScript>();

        foreach (var item in presItemObjs)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Walks the data graph recursively, alternating between physics components and anchors. For a
    /// component, each of its anchors gets GameObjectFix and is then visited. For an anchor, each
    /// attached object gets GameObjectAttach and is then visited. Any other WBSituatedObject is
    /// left alone.
    /// </summary>
    public static void ReAttach(WBSituatedObject situObj)
    {
        if (situObj is WBPhysicComponent)
        {
            var physobj = situObj as WBPhysicComponent;

            // Force objects report both their IdX and IdY to IdGenerator, run CheckValues, and
            // assign Fixed to itself so that its setter runs again with the loaded value.
            if (physobj is WBForceObject)
            {
                IdGenerator.Instance.InformID((physobj as WBForceObject).IdX);
                IdGenerator.Instance.InformID((physobj as WBForceObject).IdY);

                (physobj as WBForceObject).CheckValues();
                (physobj as WBForceObject).Fixed = (physobj as WBForceObject).Fixed;
            }

            foreach (var anchor in physobj.Anchors)
            {
                physobj.GameObjectFix(anchor);
                ReAttach(anchor);
            }
        }
        else if (situObj is WBAnchor)
        {
            var an = situObj as WBAnchor;

            foreach (var obj in an.AttachedObjects)
            {
                obj.GameObjectAttach(an);
                ReAttach(obj);
            }
        }
    }

    /// <summary>
    /// First() throws if the scene has no global pivot. Adding Vector3.zero leaves the position
    /// unchanged; the only effect is that the transform's position setter runs before
    /// StartRecursively.
    /// </summary>
    public void StartSimulation()
    {
        var gpivot = ((WBInitialGlobalPivotScript)FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
        gpivot.Script.transform.position += Vector3.zero;
        gpivot.StartRecursively();
    }

    /// <summary>
    /// Looks up the global pivot the same way and stops the tree from the root.
    /// </summary>
    public void StopSimulation()
    {
        var gpivot = ((WBInitialGlobalPivotScript)FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
        gpivot.StopRecursively();
    }

    /// <summary>
    /// Marks the solution stale and sets both bounds to -1. The first save or solution load
    /// therefore runs a full solve.
    /// </summary>
    public void Start()
    {
        ChangedSinceLastSolve = true;
        Max = -1;
        Min = -1;
    }

    /// <summary>
    /// Acts only in the idle state with nothing selected. Once PinchMode or SelectedItem is set,
    /// the outer test fails, and nothing in this method leaves PinchMode.
    /// </summary>
    public void Update()
    {
        if (CurrentState == GUIState.None && _selectedItem == null)
        {
            // A two-finger touch removes any drag component from the camera and adds PinchScript
            // instead.
            if (Input.touchCount == 2 && CurrentState != GUIState.PinchMode)
            {
                Destroy(Camera.mainCamera.gameObject.GetComponent<InvertedDragObjectScript>());
                Camera.mainCamera.gameObject.AddComponent<PinchScript>();
                CurrentState = GUIState.PinchMode;
            }
            else if (CurrentMenu == CurrentMenuEnum.None && Input.GetMouseButtonDown(0) && Camera.mainCamera.gameObject.GetComponent<PinchScript>() == null)
            {
                var list = FindSceneObjectsOfType(typeof(WBForceObjectScript)).Cast<WBForceObjectScript>().Where(obj =>
                                {
                                    var p = new Plane(Vector3.back, new Vector3(0, 0, obj.transform.position.z));

                                    var ray = Camera.main.ScreenPointToRay(
                                        Input.mousePosition);
                                    var distance = 0f;
                                    if (p.Raycast(ray, out distance))
                                    {
                                        var mouseTargetPos = ray.GetPoint(distance);
                                        mouseTargetPos = new Vector3(Mathf.RoundToInt(mouseTargetPos.x), Mathf.RoundToInt(mouseTargetPos.y), Mathf.RoundToInt(mouseTargetPos.z));

                                        if (obj.Data.OccupiedPuts.Any(put => (put.x == mouseTargetPos.x && put.y == mouseTargetPos.y)))
                                            return true;
                                    }
                                    return false;
                                }).ToList();

                // Overlapping objects are only logged. The loop below still selects the first
                // match.
                if (list.Count >= 2)
                {
                    Debug.LogError("Two Oriented Objects on the same spot !");
                }

                // A click on empty grid with no submenu open starts dragging the camera. The
                // mouse-up branch below removes that drag again.
                if (list.Count == 0 && CurrentSubMenu == CurrentSubmenuEnum.None)
                    Camera.mainCamera.gameObject.AddComponent<InvertedDragObjectScript>();

                // The foreach with a break takes only the first match. It records the camera
                // position, selects the object and zooms to 2 units in front of it in z; a pan is
                // targeted one unit lower in y.
                foreach (var item in list)
                {
                    ChangedSinceLastSolve = true;
                    BeforeZoomOnSelectedObject = Camera.mainCamera.transform.position;
                    _selectedItem = item;
                    CurrentState = GUIState.SelectedItem;
                    var zoomc = Camera.mainCamera.gameObject.AddComponent<AdditiveZoomCameraScript>();
                    zoomc.Initialize();
                    if (_selectedItem is WBPanScript)
                    {
                        zoomc.ZoomTargetPos = new Vector3(item.transform.position.x, item.transform.position.y - 1, item.transform.position.z - 2);
                    }
                    else
                    {
                        zoomc.ZoomTargetPos = new Vector3(item.transform.position.x, item.transform.position.y, item.transform.position.z - 2);
                    }
                    zoomc.IsAdditive = false;
                    zoomc.ZoomTime = 0.8f;
                    zoomc.ZoomLayer = 4;
                    zoomc.IgnoreBounds = true;
                    zoomc.StartCoroutine(zoomc.Zoom());
                    break;
                }
            }
            // Runs whether or not a click was handled this frame, so a drag ends on any
            // left-button release.
            if (Input.GetMouseButtonUp(0))
            {
                Destroy(Camera.mainCamera.gameObject.GetComponent<InvertedDragObjectScript>());
            }

            // Scroll up zooms in while the orthographic size is above 1, or while a perspective
            // camera is at z -2 or further back. Scroll down zooms out while the size is at most
            // 10, or while z is at least -20. The limits are checked before each step, so the
            // result can pass a bound by one step.
            if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                if ((Camera.mainCamera.isOrthoGraphic && ((Camera.mainCamera.orthographicSize > 1))) || (!Camera.mainCamera.isOrthoGraphic && Camera.mainCamera.transform.position.z <= -2))
                    AdditiveZoomCameraScript.ZoomIn();
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                if ((Camera.mainCamera.isOrthoGraphic && ((Camera.mainCamera.orthographicSize <= 10))) || (!Camera.mainCamera.isOrthoGraphic && Camera.mainCamera.transform.position.z >= -20))
                    AdditiveZoomCameraScript.ZoomOut();
            }
        }
    }
}
