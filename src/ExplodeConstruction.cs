/*
 * Breaks a jointed construction apart over time. GetAllPivots walks the anchor tree down from the
 * scene's WBInitialGlobalPivotScript and groups WBPhysicComponent objects by depth. The
 * DestroyPivots coroutine then works from the deepest group upward: at each step it picks a random
 * component and destroys the ConfigurableJoint that ties its parent to the grandparent's
 * rigidbody. ExplodeAllAnchors widens which anchors count during the walk and is cleared once the
 * plan is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ExplodeConstruction
{
    private static  ExplodeConstruction _instance;
    public bool _explodeScene;
    public bool _explodeAllAnchors;
    public float _frequency;
    private float _delay;

    /// <summary>
    /// Defaults: only local pivots break, at one break per second, after a five-second delay.
    /// </summary>
    private ExplodeConstruction()
    {
        ExplodeAllAnchors = false;
        Frequency = 1;
        Delay = 5;
    }

    public static ExplodeConstruction Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new ExplodeConstruction();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Maps each depth to the components to detach at that depth. Depth 1 is the root's children,
    /// and the number grows by one per anchor level. GetAllPivots rebuilds it on every run.
    /// </summary>
    private Dictionary<int,List<WBPhysicComponent>> ListOfPivots
    {
        get; set;
    }

    public float Delay
    {
        get
        {
            return _delay;
        }

        set
        {
            _delay = value;
        }
    }

    public bool ExplodeScene
    {
        get
        {
            return _explodeScene;
        }

        set
        {
            _explodeScene = value;
        }
    }

    public bool ExplodeAllAnchors
    {
        get
        {
            return _explodeAllAnchors;
        }

        set
        {
            _explodeAllAnchors = value;
        }
    }

    /// <summary>
    /// Zero or negative values are ignored and the previous rate is kept, so the 1/Frequency wait
    /// never divides by zero. For example, a value of 4 gives one break every 0.25 s.
    /// </summary>
    public float Frequency
    {
        get
        {
            return _frequency;
        }
        set
        {
            if(value > 0){
                _frequency = value;
            }
        }
    }



    private void GetAllPivots()
    {
        ListOfPivots = new Dictionary<int,List<WBPhysicComponent>>();
        ListOfPivots.Add(1,new List<WBPhysicComponent>());
        // Takes the first WBInitialGlobalPivotScript found, and its Data anchor becomes the top of
        // the tree.
        var root = (WBInitialGlobalPivotScript)(UnityEngine.Object.FindObjectOfType(typeof(WBInitialGlobalPivotScript)));
        GetDirectSons(1, root.Data);
    }

    private void GetDirectSons(int depth, WBAnchor parent)
    {

        foreach (var wbPhysicComponent in parent.AttachedObjects)
        {
            if (wbPhysicComponent is WBPhysicComponent)
            {
                foreach (WBAnchor anchor in wbPhysicComponent.Anchors)
                {
                 // A key is added for each depth before going deeper, so the keys stay contiguous
                 // from 1 up to the deepest level. DestroyPivots relies on this when it indexes
                 // with ListOfPivots.Count.
                 if(!ListOfPivots.ContainsKey(depth))
                 {
                     ListOfPivots.Add(depth,new List<WBPhysicComponent>());
                 }
                 
                    // Recursion happens whether or not this anchor qualifies, so qualifying pivots
                    // nested under other anchors are still found.
                    GetDirectSons(depth+1,anchor);
                    if (anchor is WBLocalPivot || (ExplodeAllAnchors && anchor is WBSoftRigidPivot))
                    {



                        if (anchor.AttachedObjects.Any(elt => elt is WBPhysicComponent))
                        {
                            var validSons = GetValidSons(anchor);
                        ListOfPivots[depth].AddRange(validSons);
   
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Meant to run as a coroutine. Clearing ExplodeScene from elsewhere ends the loop at its next
    /// check.
    /// </summary>
    public IEnumerator DestroyPivots()
    { 
        ExplodeScene=true;
        yield return new WaitForSeconds(Delay);
        GetAllPivots();
        // Cleared only after the walk, because GetDirectSons and GetValidSons read it during the
        // walk.
        ExplodeAllAnchors = false;
       bool wait = false;
        while(ExplodeScene)
        {
       // Removing an empty level or a dead entry clears wait, so those steps cost no time. Only
       // actual breaks are spaced by 1/Frequency.
       if(wait)
            yield return new WaitForSeconds(1/Frequency);
           wait = true;
            if(ListOfPivots.Count == 0 || !ExplodeScene)
            { ExplodeScene = false;
                break;  }
            // Because the keys run from 1 to N, Count is always the deepest remaining level. Once
            // that level is empty it is removed, and the level above becomes current.
            if(ListOfPivots[ListOfPivots.Count].Count == 0)
            {
                ListOfPivots.Remove(ListOfPivots.Count);
                wait = false;
            }
            else
            {
                int rnd = UnityEngine.Random.Range(0,ListOfPivots[ListOfPivots.Count].Count);
                WBPhysicComponent elt = ListOfPivots[ListOfPivots.Count][rnd];
                // Entries whose object or parent chain has been destroyed are dropped without
                // breaking anything.
                if(elt == null || elt.Parent == null || elt.Parent.Script == null || elt.Parent.Script.gameObject == null)
                {
                    ListOfPivots[ListOfPivots.Count].Remove(elt);
                    wait = false;
                    continue;
                }

               var joints = elt.Parent.Script.gameObject.GetComponents(typeof(ConfigurableJoint));
                if(joints != null)
                {

                    foreach(var joint in joints.Cast<ConfigurableJoint>())
                    {

                        // Only the joint connected to the grandparent's rigidbody is destroyed;
                        // the parent's other joints stay.
                        if(joint.connectedBody == elt.Parent.Parent.Script.gameObject.rigidbody)
                        {
                  
                            var movementSound = joint.GetComponent<PlaySoundAlongSpeedScript>();
                            
                            if(movementSound != null)
                            {
                                movementSound.Stop();
                            }
                            
                            if(joint.audio != null)
                            { var currentPTAScript = joint.gameObject.GetComponent<MyPTAScript>();
                                // An enabled MyPTAScript queues the break sound. Otherwise the
                                // BreakingScript in the joint's children plays it directly.
                                if(currentPTAScript != null && currentPTAScript.enabled)
                                {
                               
                                    currentPTAScript.AddBreakSoundEvent(joint.GetComponentInChildren<BreakingScript>());
                                }
                            else
                            {
                             
                                    var bScript = joint.GetComponentInChildren<BreakingScript>();
                                    if(bScript != null)
                                    {
                                        bScript.PlayBreakSound();
                                    }
                                }
                            }
                            UnityEngine.Object.Destroy(joint);
                            break;
                        }
                    }
                }
                elt.Parent = null;
                ListOfPivots[ListOfPivots.Count].Remove(elt);  
            }
        }
   yield return null;
    }
    
    /// <summary>
    /// Returns the components attached to the anchor that carry a WBForceObject on one of their own
    /// anchors. When ExplodeAllAnchors is off, it also returns those that reach such a component
    /// through a soft rigid pivot.
    /// </summary>
    private List<WBPhysicComponent> GetValidSons(WBAnchor anchor)
    { List<WBPhysicComponent> validSons = new List<WBPhysicComponent>();
        foreach (var wbPhysicComponent in anchor.AttachedObjects)
        {
            if (wbPhysicComponent is WBPhysicComponent)
            {
                if (wbPhysicComponent.Anchors.Any(anch => anch.AttachedObjects.Any(obj => obj is WBForceObject)))
                {
                    validSons.Add(wbPhysicComponent);
                }
                if (!ExplodeAllAnchors)
                {
                    foreach (var wbAnchor in wbPhysicComponent.Anchors)
                    {
                        if (wbAnchor is WBSoftRigidPivot)
                        {
                            // Example: for A, then a soft pivot, then B, where B has a force
                            // object, A is added too.
                            var finalResult = GetValidSons(wbAnchor);
                            if (finalResult.Count > 0)
                            {
                                validSons.Add(wbPhysicComponent);
                            }
                        }
                    }
                
                }
            }
        }
        return validSons;
    }
}
