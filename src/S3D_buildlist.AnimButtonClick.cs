/*
 * Turns a press on the animation panel into motion of the current model. The button name selects
 * an entry in animObjs, and the kind of entry decides the path. In Launch mode the name is first
 * rewritten to "anim_" plus a stage number. Manual entries step one joint of the model through a
 * clamped rotation. Traditional entries alternate between a forward and a reverse clip, and a
 * per-model branch then picks clips, speeds, coroutines and button text from flags left by earlier
 * clicks. Because those flags, Globals.Instance fields and animat are shared state, each click's
 * outcome depends on the clicks before it.
 */
using UnityEngine;
using System;
using EasyJSON;
using UnityEngine.UI;

public partial class S3D_buildlist : MonoBehaviour {

    /// <summary>
    /// Entry point for every animation-panel button. name is the pressed label and, after the
    /// Launch rewrite, the key into animObjs. manual selects the ManualAnimationObj path, which
    /// rotates a joint, instead of the TraditionalAnimationObj path, which plays clips. Nothing is
    /// returned. Every effect lands in fields such as animat, the rocket_animN flags, the isMER_*
    /// flags and Globals.Instance, in button label text, or in coroutines started on this
    /// MonoBehaviour.
    /// </summary>
    public void animButtonClick(string name, bool manual)
    {
        Debug.Log("animButtonClick -- Button " + name + " pushed. --manual: " + manual);
        // Stays empty on the manual path, which never reads it. Only the Launch rewrite and the
        // forward/reverse choice below fill it. The model branches then compare it against clip
        // names such as stage_1, stowdep or arm, or play it directly.
        string animationName = string.Empty;
        // Keeps the label exactly as pressed, because name itself is overwritten in Launch mode.
        // The later checks for Next Stage, Previous Stage and Reset use this copy, so they still
        // see the real label after name has become anim_N.
        string animButton = name;

        // Launch models address their animations by stage, so the label is mapped to the animObjs
        // key "anim_" + stage. Example: currentAnimationStage 2 with Next Stage gives stage 3 and
        // key anim_3. Reset gives anim_1. Any other label, Previous Stage included, keeps stage 2
        // and gives anim_2. currentAnimationStage is only read here; this method never advances
        // it.
        if (Globals.Instance.modelType == "Launch")
        {
            Debug.Log("Globals.Instance.modelType == Launch.  currentAnimationStage: " + currentAnimationStage + "  -- currentAnimationStage: " + currentAnimationStage);
            // maintain current stage of rocket to determine next launch state.
            int stage = currentAnimationStage;

            // adjust animation stage as a function of selected button name
            if (animButton.Equals("Next Stage")) stage += 1;
            // Reset always restarts from stage 1 and marks stage 1 as available again. The rocket
            // branches that test rocket_anim1_available therefore accept the stage_1 request that
            // follows. animationResetButtonClicked is raised here and never cleared in this
            // method.
            if (animButton.Equals("Reset"))
            {
                stage = 1;

                rocket_anim1_available = true;
                animationResetButtonClicked = true;
            }

            // set current animation clip based on selected button
            name = animationName = ("anim_" + stage);
            Debug.Log("Launch animationName: " + name + "  -- stage: " + stage);
        }

        // Manual mode nudges one joint per press instead of playing a clip. From the entry, node
        // names the joint, axis is the rotation axis, rate is the step handed to Transform.Rotate
        // in degrees, and constraint holds the allowed range as x (low) and y (high).
        if (manual)
        {
            Debug.Log("Manual Anumation -- name: " + name + "  is contained in animObjs == " + animObjs.ContainsKey(name));
            // Precondition: in manual mode, name must key a ManualAnimationObj. The as cast yields
            // null for any other stored type, and the lines that follow read fields such as
            // constraint and node straight away.
            ManualAnimationObj animObj = animObjs[name] as ManualAnimationObj;
            Debug.Log("animObj.constraint: (" + animObj.constraint.x + "," + animObj.constraint.y + ")  --animObj.node: " + animObj.node);
            Debug.Log("Globals.Instance.currModel: " + Globals.Instance.currModel);

            // The first choice of joint comes from a scene-wide search by name. It is replaced
            // below for azimuth and elevation and kept for every other node. GameObject.Find
            // returns the first active object with that name, whichever model it belongs to.
            GameObject node = GameObject.Find(animObj.node);
            Debug.Log("node: " + node.name);

            if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root") == null)
            {
                Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") == null");
            }
            else
            {
                Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") != null");
            }

            // The azimuth joint is resolved inside the current model as currModel/_root/azimuth
            // rather than by a scene-wide name search, so only the current model's joint moves.
            // The null checks around it only log which level of that path is missing and never
            // change control flow. The assignment below still dereferences each level, so the path
            // must exist.
            if (animObj.node == "azimuth")
            {
                Debug.Log("animObj.node == \"azimuth\"");
                if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root") == null)
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") == null");
                }
                else
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") != null");
                }
                if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth") == null)
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") == null");
                }
                else
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") != null");

                }
                node = GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild(animObj.node).gameObject;
            }
            else if (animObj.node == "elevation")
            {
                // The elevation joint sits one level deeper, under azimuth:
                // currModel/_root/azimuth/elevation. The three checks only log which step of that
                // path fails. The final assignment walks the whole chain and needs every level
                // present.
                Debug.Log("animObj.node == \"elevation\"");
                if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root") == null)
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") == null");
                }
                else
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") != null");
                }
                if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth") == null)
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") == null");
                }
                else
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") != null");
                }
                if (GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth").transform.FindChild(animObj.node) == null)
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\").transform.FindChild(animObj.node) == null");
                }
                else
                {
                    Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\").transform.FindChild(animObj.node) != null");
                }
                node = GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth").transform.FindChild(animObj.node).gameObject;
            }
            else
            {
                // Any other node keeps the object found by the scene-wide GameObject.Find above.
                // With duplicate names, whichever match Unity returns first is the one that moves.
                Debug.Log("!!!!!  -- animObj.node" + animObj.node);
            }

            // determine new position of joint after motion
            if (animObj.constraint.x != -1)
            {
                // An entry whose constraint.x is -1 skips the whole clamp-and-rotate step, so the
                // press leaves the joint exactly as it was. Every other value enables the clamp
                // and one rotation step below.
                Transform tfm = node.transform;
                // clamp motion to limit of joint
                float angle = Vector3.Dot(tfm.localEulerAngles, animObj.axis);
                
                
                // angle is the joint's current rotation about axis. localEulerAngles reports each
                // component in 0 to 360, and the dot product with a unit axis picks one of them.
                // Example: axis (0,1,0), localEulerAngles (0,75,0) and constraint (0,60) give
                // angle 75, and the clamp turns that into newValue 60.
                float newValue = Mathf.Clamp(angle, animObj.constraint.x, animObj.constraint.y);

                // Writing back axis * newValue replaces all three Euler components, so for a unit
                // axis the rotation about the other two axes becomes 0. In the example the joint
                // is set to (0,60,0) before the step below. The tests below still use the
                // unclamped angle of 75.
                node.transform.localEulerAngles = animObj.axis * newValue;
                Debug.Log(" <>Name: " + Globals.Instance.currManualAnim);
                Debug.Log(" <>newValue: " + newValue);
                // The step direction comes from the entry itself. up and down are separate
                // animObjs keys, each with its own axis and rate, and both branches call Rotate
                // with that entry's values. The conditions only decide whether a step happens at
                // all on this press.
                if (name == "up")
                {
                    // up steps while angle is at least 1 and below constraint.y, or whenever angle
                    // is below 1. With angle 75 and constraint.y 60, neither holds, so the joint
                    // stays at the clamped 60. With angle 30 it rotates by rate once.
                    if (angle >= 1 && angle < animObj.constraint.y)
                    {
                        tfm.Rotate(animObj.axis, animObj.rate);
                    }
                    else if(angle < 1)
                    {
                        node.transform.Rotate(animObj.axis * animObj.rate);
                    }
                }
                else if (name == "down")
                {
                    // down steps whenever angle is above 1, so it stops once the joint reads 1
                    // degree or less. With angle 75 it is first clamped to 60 and then still
                    // rotated by the down entry's rate.
                    if (angle > 1)
                    {
                        tfm.Rotate(animObj.axis, animObj.rate);
                    }
                }
                else
                {
                    Debug.Log("Globals.Instance.currManualAnim: " + Globals.Instance.currManualAnim + "   -- animObj.axis: " + animObj.axis + "  -- animObj.rate: " + animObj.rate);
                    // Any other manual key rotates by rate on every press, with only the clamp
                    // applied just before as a limit. This includes the anim_N keys produced in
                    // Launch mode, since those never equal up or down.
                    node.transform.Rotate(animObj.axis * animObj.rate);
                }
            }
            
        }
        else
        {
            // Traditional entries name a forward and a reverse clip, and forward records which of
            // the two the next plain press will pick. Precondition: name must key a
            // TraditionalAnimationObj, because the as cast gives null otherwise and forward is
            // read on the next line.
            TraditionalAnimationObj animObj = animObjs[name] as TraditionalAnimationObj;
           
            Debug.Log("AnimObjs[" + name + "]: forward for model: " + Globals.Instance.currModel + " --:" + animObj.forward);

            // animat is first taken from the object whose name equals currModel, and the speed and
            // time set in the direction step below go to this component. The MER branch later
            // replaces animat with another instance's Animation, and so does the Rover branch
            // except in one pick-mode case. The rocket branches keep this component.
            GameObject currentGameObject = GameObject.Find(Globals.Instance.currModel);
            Debug.Log("currentGameObject: " + currentGameObject.name);
            animat = currentGameObject.GetComponent<Animation>();

            // Previous Stage and Reset force the reverse clip regardless of the toggle.
            // resetRocketAnim tells the two apart for the rocket branches: it is true after Reset
            // and false after Previous Stage. Every other label leaves it as the last stage button
            // set it.
            if (animButton.Equals("Previous Stage") || animButton.Equals("Reset"))
            {
                Debug.Log(animButton + " -- Setting forward to false.");

                if (animButton.Equals("Reset")) resetRocketAnim = true;
                else resetRocketAnim = false;
                animObj.forward = false;
            }

            // Next Stage forces the forward clip. The toggle below flips forward after every
            // choice, so these forced values only decide this press. A later plain press
            // alternates from the flipped value.
            if (animButton.Equals("Next Stage"))
            {
                
                animObj.forward = true;
            }

            

            // Plain presses alternate. When forward is true, forwardAnimation is picked and false
            // is stored, so the next press picks reverseAnimation and stores true. Example:
            // starting from true, press 1 plays the forward clip, press 2 the reverse clip, and
            // press 3 the forward clip again. animationName now holds the clip name the model
            // branches test.
            if (animObj.forward)
            {
                
                
                animationName = animObj.forwardAnimation;

                // With setSpeed, the forward clip is put back to speed 1, undoing any negative
                // speed an earlier reverse play left on that state.
                if (animObj.setSpeed) animat[animationName].speed = 1;

                animObj.forward = false;
            }
            else
            {
                animationName = animObj.reverseAnimation;

                // With setSpeed, the reverse clip plays backward at speed -1. setTimeEqLength
                // moves its time to the clip length, so the backward play starts from the last
                // frame and runs the whole clip.
                if (animObj.setSpeed) animat[animationName].speed = -1;

                if (animObj.setTimeEqLength) animat[animationName].time = animat[animationName].length;

                animObj.forward = true;
            }

            // The MER rover is driven as three parts (arm, mast and body turn) plus a stow/deploy
            // clip. isUnstowed, isMER_ArmOut, isMER_MastOut and isMER_ModelTurned record which
            // parts are out. Below, the stow decisions and the part clips are chosen from these
            // flags rather than only from the toggle.
            if (Globals.Instance.currModel == "MER_model")
            {
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    // Clips play on the MER instance under defaultTarget, or under manualMode_R in
                    // manual mode, so animat is switched to that instance's Animation. Speed or
                    // time set in the direction step on the earlier animat only carry over if both
                    // lookups reach the same component.
                    target = defaultTarget.transform.Find(Globals.Instance.currModel).gameObject;
                    animat = target.GetComponent<Animation>();
                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    animat = target.GetComponent<Animation>();
                }

                // Each part transform is looked up under target/_root/body. The results are passed
                // straight to AddMixingTransform and FindChild is chained without checks, so the
                // MER model must contain arm_mount, mast, the four suspension transforms and body.
                Transform mer_armTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("arm_mount");
                Transform mer_mastTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("mast");
                Transform mer_suspLeftTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("suspension_left_front");
                Transform mer_suspRightTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("suspension_right_front");
                Transform mer_suspLeftMRTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("suspension_left_middle_rocker");
                Transform mer_suspRightMRTransform = target.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("suspension_right_middle_rocker");
                Transform mer_bodyTransform = target.transform.FindChild("_root").transform.FindChild("body");

                // Mixing transforms restrict each clip to its own branch of the hierarchy. arm and
                // armB animate only arm_mount and below, and mast and mastB only mast and below,
                // so a part clip can run beside the others without overriding the same transforms.
                // The mixing transforms are added again on every click.
                animat["arm"].AddMixingTransform(mer_armTransform);
                animat["armB"].AddMixingTransform(mer_armTransform);
                animat["mast"].AddMixingTransform(mer_mastTransform);
                animat["mastB"].AddMixingTransform(mer_mastTransform);

                // turn drives the four suspension transforms recursively and body with recursive
                // false. It therefore moves the body transform itself but not its children such as
                // arm_mount and mast, which stay with the arm and mast clips.
                animat["turn"].AddMixingTransform(mer_suspLeftTransform);
                animat["turn"].AddMixingTransform(mer_suspRightTransform);
                animat["turn"].AddMixingTransform(mer_suspLeftMRTransform);
                animat["turn"].AddMixingTransform(mer_suspRightMRTransform);
                animat["turn"].AddMixingTransform(mer_bodyTransform, false);

                // turnB gets the same mixing set as turn except suspension_left_front, so turnB
                // never animates that transform.
                animat["turnB"].AddMixingTransform(mer_suspRightTransform);
                animat["turnB"].AddMixingTransform(mer_suspLeftMRTransform);
                animat["turnB"].AddMixingTransform(mer_suspRightMRTransform);
                animat["turnB"].AddMixingTransform(mer_bodyTransform, false);

                // Speeds return to 1 on each click because the stow path below raises them to 4
                // and the arm button sets arm to 1.8 or -1.8. turn and turnB are not reset here;
                // only the stowdepB path sets them back to 1.
                animat["stowdep"].speed = 1;
                animat["arm"].speed = 1;
                animat["armB"].speed = 1;
                animat["mast"].speed = 1;
                animat["mastB"].speed = 1;

                // While the rover is stowed, only stowdepB does anything. Any other MER clip name
                // falls through without playing, so the arm, mast and turn buttons have no effect
                // until the rover is unstowed.
                if (!isUnstowed)
                {
                    if (animationName == "stowdepB")
                    {
                        Debug.Log("STOWDEPBBBBBBBBBB!!!!!!");
                            animat["stowdepB"].speed = 1;
                            animat["arm"].speed = 1;
                            animat["armB"].speed = 1;
                            animat["mast"].speed = 1;
                            animat["mastB"].speed = 1;
                            animat["turn"].speed = 1;
                            animat["turnB"].speed = 1;

                            // Unstowing sets all seven clips back to speed 1 and runs
                            // MERShadowCtrl for a fixed 1.5 s with false. It then sets isUnstowed
                            // and isMER_MastOut, so the next stow click takes a path where the
                            // mast flag is already set. animationDelay gets the full stowdepB
                            // length.
                            StartCoroutine(MERShadowCtrl(target, 1.5f, false));
                            isUnstowed = true;
                            isMER_MastOut = true;
                            animat.Play("stowdepB");
                            StartCoroutine(animationDelay(animat[animationName].length, animObj));
                            // The btn_Unstow label changes to Stow here and back to Unstow on each
                            // stow path below. It is reached through btn_Unstow/wrapper/Text under
                            // animPanelBtnList.
                            animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Stow";
                            Debug.Log("Patient 0 <>ARM: " + isMER_ArmOut + "<>TURN: " + isMER_ModelTurned + " <>MAST: " + isMER_MastOut);
                    }
                }
                else
                {
                    // Stowing from a deployed state. All seven MER clips are set to animSpeed 4,
                    // so the retract sequence runs four times faster than normal. Every case below
                    // divides clip lengths by animSpeed to get the real play time it passes to its
                    // coroutines.
                    if (animationName == "stowdep")
                    {
                        Debug.Log("STOWDEP!!!");
                        merMessageDisplay(true);
                        float animSpeed = 4.0f;
                        Debug.Log("!!!!!!!!!   animationName: " + animationName);
                        animat["stowdep"].speed = animSpeed;
                        animat["arm"].speed = animSpeed;
                        animat["armB"].speed = animSpeed;
                        animat["mast"].speed = animSpeed;
                        animat["mastB"].speed = animSpeed;
                        animat["turn"].speed = animSpeed;
                        animat["turnB"].speed = animSpeed;
                        AnimationState state;
                        // delayAdj scales every computed duration on the stow paths. At 1.0 each
                        // delay equals the summed play time of the clip lengths named in that
                        // case.
                        float delayAdj = 1.0f;
                        // Rover is currently deployed
                        if (isMER_ArmOut || isMER_ModelTurned || isMER_MastOut)
                        {
                            Debug.Log("isMER_ArmOut: " + isMER_ArmOut + " || isMER_ModelTurned " + isMER_ModelTurned + "  || isMER_MastOut: " + isMER_MastOut);
                            //only arm deployed, body not turned and mast not deployed.
                            if (isMER_ArmOut && !isMER_ModelTurned && !isMER_MastOut)
                            {
                                // Arm out only: the arm retracts with armB, then mastB is queued,
                                // then stowdep. Play starts armB immediately. Each PlayQueued
                                // returns the queued state, so the speed is set on that returned
                                // state as well as on animat[...] above.
                                Debug.Log("~ ~ ~ ~ ~ AAAA");
                                isUnstowed = false;
                                isMER_ArmOut = false;
                                animat.Play("armB");
                                state = animat.PlayQueued("mastB");
                                state.speed = animSpeed;
                                // The final stowdep is queued with QueueMode.CompleteOthers, so it
                                // starts only after every other playing clip has finished.
                                // PlayMode.StopAll stops anything else still playing when it
                                // begins.
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;
                                // merAnimationDelay and MERShadowCtrl receive the summed real play
                                // time. Example: armB 2 s, mastB 3 s and stowdep 4 s at animSpeed
                                // 4 give (0.5 + 0.75 + 1.0) × 1.0 = 2.25 s. merAnimationDelay also
                                // gets the stowdep state and animat.
                                StartCoroutine(merAnimationDelay(state, animat, (animat["armB"].length / animSpeed + animat["mastB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));

                                //This will enable the arm shadow to be turned on for the duration of the animations.
                                StartCoroutine(MERShadowCtrl(target, ((animat["armB"].length / animSpeed + animat["mastB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                // Each stow path calls disableMERButtons and sets the btn_Unstow
                                // label back to Unstow once its sequence has been started.
                                disableMERButtons();
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            }

                            //body turned but arm and mast not deployed
                            else if (!isMER_ArmOut && isMER_ModelTurned && !isMER_MastOut)
                            {
                                // Body turned only: turnB plays, then the mast state is queued
                                // with mast_transform added as a mixing transform on the queued
                                // state, then stowdep with StopAll. The timing sums only turnB and
                                // stowdep.
                                Debug.Log("~ ~ ~ ~ ~ BBBB");
                                isMER_ModelTurned = false;
                                animat.Play("turnB");
                                state = animat.PlayQueued("mast");
                                state.speed = animSpeed;
                                state.AddMixingTransform(mer_mastTransform);
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;
                                StartCoroutine(merAnimationDelay(state, animat, (animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));
                                StartCoroutine(MERShadowCtrl(target, ((animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                disableMERButtons();
                                isUnstowed = false;
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            }

                            //Arm and body are deployed, mast not deployed
                            else if (isMER_ArmOut && isMER_ModelTurned && !isMER_MastOut)
                            {
                                // Arm out and body turned: armB plays, then turnB, mastB and
                                // stowdep are queued, each at animSpeed. The arm and turn flags
                                // are cleared before playing; isMER_MastOut is already false on
                                // this path.
                                Debug.Log("~ ~ ~ ~ ~ CCCC");
                                isUnstowed = false;
                                isMER_ArmOut = false;
                                isMER_ModelTurned = false;
                                animat.Play("armB");
                                state = animat.PlayQueued("turnB");
                                state.speed = animSpeed;
                                state = animat.PlayQueued("mastB");
                                state.speed = animSpeed;
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;
                                StartCoroutine(merAnimationDelay(state, animat, (animat["turnB"].length / animSpeed + animat["armB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));

                                //This will enable the arm shadow to be turned on for the duration of the animations.
                                StartCoroutine(MERShadowCtrl(target, ((animat["armB"].length / animSpeed + animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                disableMERButtons();
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            }

                            //arm and mast deployed, body is not turned.
                            else if (isMER_ArmOut && !isMER_ModelTurned && isMER_MastOut)
                            {
                                // Arm and mast out with the body straight: armB plays and stowdep
                                // is queued with StopAll. isMER_ArmOut and isMER_MastOut are
                                // cleared and isUnstowed becomes false.
                                Debug.Log("~ ~ ~ ~ ~ DDDD");
                                isUnstowed = false;
                                isMER_ArmOut = false;
                                isMER_MastOut = false;
                                animat.Play("armB");
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;
                                StartCoroutine(merAnimationDelay(state, animat, (animat["turnB"].length / animSpeed + animat["armB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));
                                StartCoroutine(MERShadowCtrl(target, ((animat["armB"].length / animSpeed + animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                disableMERButtons();
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            }

                            //body turned and mast deployed, arm is not.
                            else if (!isMER_ArmOut && isMER_ModelTurned && isMER_MastOut)
                            {
                                // Body turned and mast out: turnB plays and stowdep is queued. The
                                // turn and mast flags are cleared. The log prints the two speeds,
                                // which the animSpeed lines above set to 4.
                                Debug.Log("~ ~ ~ ~ ~ EEEE ... animat[\"turnB\"].speed: " + animat["turnB"].speed + "  -- animat[\"stowdep\"].speed: " + animat["stowdep"].speed);
                                isMER_ModelTurned = false;
                                isMER_MastOut = false;
                                animat.Play("turnB");
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;
                                StartCoroutine(merAnimationDelay(state, animat, (animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));
                                StartCoroutine(MERShadowCtrl(target, ((animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                disableMERButtons();
                                isUnstowed = false;
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            }

                            //only mast is deployed
                            else if (!isMER_ArmOut && !isMER_ModelTurned && isMER_MastOut)
                            {
                                // Mast out only: stowdep plays directly, with no part clip before
                                // it, at the speed 4 already set on animat["stowdep"]. No queued
                                // state is created, so the plain animationDelay waits stowdep's
                                // length divided by animSpeed, e.g. 4 s / 4 = 1 s.
                                Debug.Log("~ ~ ~ ~ ~ FFFF");
                                Debug.Log("Is this the StowDEP where speed is reset?");
                                animat.Play("stowdep");
                                StartCoroutine(MERShadowCtrl(target, (animat["stowdep"].length / animSpeed * delayAdj), true));
                                disableMERButtons();
                                isUnstowed = false;
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";

                                StartCoroutine(animationDelay((animat["stowdep"].length / animSpeed) * delayAdj, animObj));
                            }

                            //arm, body and mast all deployed
                            else if (isMER_ArmOut && isMER_ModelTurned && isMER_MastOut)
                            {
                                // All three parts out: armB plays, then turnB and stowdep are
                                // queued. All three part flags are cleared before the coroutines
                                // start, and the log after them records the cleared flags.
                                Debug.Log("~ ~ ~ ~ ~ GGGG");
                                isMER_ArmOut = false;
                                isMER_ModelTurned = false;
                                isMER_MastOut = false;
                                animat.Play("armB");
                                state = animat.PlayQueued("turnB");
                                state.speed = animSpeed;
                                state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                                state.speed = animSpeed;

                                StartCoroutine(MERShadowCtrl(target, ((animat["armB"].length / animSpeed + animat["turnB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj), true));
                                disableMERButtons();
                                isUnstowed = false;
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";

                                StartCoroutine(merAnimationDelay(state, animat, (animat["turnB"].length / animSpeed + animat["armB"].length / animSpeed + animat["stowdep"].length / animSpeed) * delayAdj, animObj));
                                Debug.Log("GGG <>ARM: " + isMER_ArmOut + "<>TURN: " + isMER_ModelTurned + " <>MAST: " + isMER_MastOut + " AFTER");
                            }

                            //Everything is still in the deploying state
                            else if (!isMER_ArmOut && !isMER_ModelTurned && !isMER_MastOut)
                            {
                                Debug.Log("~ ~ ~ ~ ~ HHHH");
                                animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                                isMER_MastOut = false;
                                animat.Play("mastB");
                                state = animat.PlayQueued("stowdep");
                                state.speed = animSpeed;
                                StartCoroutine(MERShadowCtrl(target, (animat["stowdep"].length / animSpeed * delayAdj), true));
                                disableMERButtons();
                                isUnstowed = false;
                                StartCoroutine(merAnimationDelay(state, animat, animat["stowdep"].length / animSpeed * delayAdj, animObj));
                            }
                        }
                        //Everything is still in the deploying state
                        else if (!isMER_ArmOut && !isMER_ModelTurned && !isMER_MastOut)
                        {
                            // Unstowed with no part flag set, for example after the mast button
                            // has cleared isMER_MastOut. mastB plays and stowdep is queued with
                            // StopAll. The timing is stowdep plus mastB: 4 s and 3 s at speed 4
                            // give 1.75 s.
                            Debug.Log("~ ~ ~ ~ ~ IIII");
                            Debug.Log("III <>ARM: " + isMER_ArmOut + "<>TURN: " + isMER_ModelTurned + " <>MAST: " + isMER_MastOut + " BEFORE");
                            animPanelBtnList.transform.FindChild("btn_Unstow").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>().text = "Unstow";
                            animat.Play("mastB");
                            state = animat.PlayQueued("stowdep", QueueMode.CompleteOthers, PlayMode.StopAll);
                            state.speed = animSpeed;
                            StartCoroutine(MERShadowCtrl(target, ((animat["stowdep"].length / animSpeed + animat["mastB"].length / animSpeed) * delayAdj), true));
                            disableMERButtons();
                            isUnstowed = false;
                            StartCoroutine(merAnimationDelay(state, animat, ((animat["stowdep"].length / animSpeed + animat["mastB"].length / animSpeed) * delayAdj), animObj));
                        }
                    }
                    else if (Globals.Instance.currModel == "MER_model")
                    {
                        Debug.Log("Anim: " + animObj.name);
                        // Individual part buttons while unstowed. Each entry is recognised by
                        // either of its clip names, so the match does not depend on which clip the
                        // toggle chose. The matching isMER_* flag alone decides the clip played,
                        // and it is flipped here.
                        if (animObj.forwardAnimation == "arm" || animObj.reverseAnimation == "armB")
                        {
                            if (isMER_ArmOut)
                            {
                                Debug.Log("");
                                // The arm runs at 1.8 times normal speed, so animationDelay gets
                                // the clip length divided by 1.8: a 3.6 s clip waits 2 s.
                                // Retracting plays armB and clears isMER_ArmOut; extending plays
                                // arm and sets it.
                                animat["arm"].speed = -1.8f;
                                animat.Play("armB");
                                isMER_ArmOut = false;
                                StartCoroutine(animationDelay(animat[animationName].length / 1.8f, animObj));
                            }
                            else
                            {
                                animat["arm"].speed = 1.8f;
                                animat.Play("arm");
                                isMER_ArmOut = true;
                                StartCoroutine(animationDelay(animat[animationName].length / 1.8f, animObj));
                            }
                        }
                        else if (animObj.forwardAnimation == "mast" || animObj.reverseAnimation == "mastB")
                        {
                            // Mast: a set flag plays mast and clears the flag, and a clear flag
                            // plays mastB and sets it. Right after unstowing the flag is already
                            // true because stowdepB set it, so the first mast press plays mast.
                            if (isMER_MastOut)
                            {
                                animat.Play("mast");
                                isMER_MastOut = false;
                                StartCoroutine(animationDelay(animat[animationName].length, animObj));
                            }
                            else
                            {
                                animat.Play("mastB");
                                isMER_MastOut = true;
                                StartCoroutine(animationDelay(animat[animationName].length, animObj));
                            }
                        }
                        else if (animObj.forwardAnimation == "turn" || animObj.reverseAnimation == "turnB")
                        {
                            // Turn: a set flag plays turnB and clears it, otherwise turn plays and
                            // sets it. animationDelay waits the full length of the clip the toggle
                            // chose, with no speed factor.
                            if (isMER_ModelTurned)
                            {
                                animat.Play("turnB");
                                isMER_ModelTurned = false;
                                StartCoroutine(animationDelay(animat[animationName].length, animObj));
                            }
                            else
                            {
                                animat.Play("turn");
                                isMER_ModelTurned = true;
                                StartCoroutine(animationDelay(animat[animationName].length, animObj));
                            }
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "DeltaIIHeavy_model")
            {
                // Each rocket branch first locates its model under rocket_T, or under manualMode_R
                // in manual mode, and stores the model's _root child in a field for the fade
                // coroutines (here DII_Heavy_Root). animat is not switched, so clips play on the
                // Animation of the object named currModel.
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    DII_Heavy_Root = target.transform.Find("_root").gameObject;

                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    DII_Heavy_Root = target.transform.Find("_root").gameObject;
                }
                // rocket_animN_available gates whether stage N accepts a click, and
                // rocket_animN_out marks stage N as played forward. For stage_1 with stage 1 out,
                // the case is chosen by how far the later out flags run. A gap, such as stage 3
                // out while stage 2 is not, matches no case and the click does nothing.
                if (animationName == "stage_1")
                {
                    Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- resetRocketAnim: " + resetRocketAnim);
                    if (rocket_anim1_available)
                    {
                        if (rocket_anim1_out)
                        {
                            // Only stage 1 out: the reverse is left to
                            // DIIH_Stage1ParticleControlREV, with adjSpeed 3 after a Reset and 1
                            // after Previous Stage. No clip is started in this method on this
                            // path.
                            if (!rocket_anim2_out && !rocket_anim3_out && !rocket_anim4_out && !rocket_anim5_out)
                            {
                                float adjSpeed = 1.0f;
                                if (resetRocketAnim) adjSpeed = 3.0f;
                                StartCoroutine(DIIH_Stage1ParticleControlREV(target, adjSpeed));
                                disableAnimationButtons(animPanelBtnList);
                            }
                            else if (rocket_anim2_out && !rocket_anim3_out && !rocket_anim4_out && !rocket_anim5_out)
                            {
                                // Reset with stage 2 the highest out: stage_2 is placed at its
                                // last frame and played at -3. ReverseCustomAnim,
                                // PreviousCustomBtn and resetRocketAnim are raised. Example: a 6 s
                                // clip at speed -3 runs back in 2 s, which is the length / 3 given
                                // to DIIH_Stage2_FadeOut, so the fade matches the playback.
                                Debug.Log("DIIHeavy reset from stage_2");
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                // Globals receives the name of the clip being reversed and
                                // animat.clip.length. That length belongs to the Animation
                                // component's default clip, not necessarily to stage_2.
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";
                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -3.0f;
                                animat.Play("stage_2");
                                disableAnimationButtons(animPanelBtnList);

                                // Alongside the stage_2 fade, DIIH_Stage2b_FadeOut runs for a
                                // fixed 1 s.
                                StartCoroutine(DIIH_Stage2b_FadeOut(DII_Heavy_Root, 1.0f));
                                StartCoroutine(DIIH_Stage2_FadeOut(DII_Heavy_Root, animat["stage_2"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && !rocket_anim4_out && !rocket_anim5_out)
                            {
                                // Same reset pattern one stage further up. Only the highest stage
                                // flagged out is reversed, at -3 from its end, with a fade lasting
                                // length / 3. The cases for stages 4 and 5 below repeat it with
                                // their own clip and fade coroutine.
                                Debug.Log("DIIHeavy reset from stage_3");
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";
                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage3_FadeOut(DII_Heavy_Root, animat["stage_3"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out && !rocket_anim5_out)
                            {
                                Debug.Log("DIIHeavy reset from stage_4");
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";
                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, animat["stage_4"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out && rocket_anim5_out)
                            {
                                Debug.Log("DIIHeavy reset from stage_5");
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_5";
                                animat["stage_5"].time = animat["stage_5"].length;
                                animat["stage_5"].speed = -3.0f;
                                animat.Play("stage_5");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage5_FadeOut(DII_Heavy_Root, animat["stage_5"].length / 3f));
                            }
                        }
                        else
                        {
                            // Stage 1 not yet out: the forward launch is left to
                            // DIIH_Stage1ParticleControlFWD with factor 1. As with the reverse, no
                            // clip is started here.
                            StartCoroutine(DIIH_Stage1ParticleControlFWD(target, 1));
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_2")
                {
                    // Stage 2 out with stage 3 also out: the clip reversed at -3 depends on the
                    // later flags. It is stage_2 when only 3 is out, stage_3 when 4 is also out,
                    // and stage_4 when 5 is also out. Each case raises the three reset flags and
                    // hides the reset button.
                    Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- rocket_anim2_out: " + rocket_anim2_out + "  --- rocket_anim2_available: " + rocket_anim2_available);
                    if (rocket_anim2_available)
                    {
                        if (rocket_anim2_out)
                        {
                            if (rocket_anim3_out && !rocket_anim4_out && !rocket_anim5_out)
                            {
                                Debug.Log("########  AAAAA");

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -3.0f;
                                animat.Play("stage_2");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage2_FadeOut(DII_Heavy_Root, animat["stage_2"].length / 3f));
                            }
                            else if (rocket_anim3_out && rocket_anim4_out && !rocket_anim5_out)
                            {
                                Debug.Log("########  BBBBB");

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage3_FadeOut(DII_Heavy_Root, animat["stage_3"].length / 3f));
                            }
                            else if (rocket_anim3_out && rocket_anim4_out && rocket_anim5_out)
                            {
                                Debug.Log("########  CCCCC");

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, animat["stage_4"].length / 3f));
                            }
                            else
                            {
                                // Stage 2 out and none of the cases above matched, for example
                                // stage 3 not out: stage_2 plays back at normal speed -1.
                                // ReverseCustomAnim is set while PreviousCustomBtn and
                                // resetRocketAnim are cleared, and both stage-2 fades get 1 s.
                                Debug.Log("########  DDDDD");

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                resetRocketAnim = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -1.0f;
                                animat.Play("stage_2");

                                // Both timers run for 80 % of the clip, so a 5 s stage_2 gives 4
                                // s. Each receives !ReverseCustomAnim, which is false because
                                // ReverseCustomAnim was set just above.
                                // rotateRocketModelAboutLocalY also receives 20 and 10.
                                StartCoroutine(rocketAnimButtonResetTimer(animat["stage_2"].length * 0.8f, !ReverseCustomAnim));
                                StartCoroutine(rotateRocketModelAboutLocalY(target, animat["stage_2"].length * 0.8f, 20, 10, !ReverseCustomAnim));
                                disableAnimationButtons(animPanelBtnList);

                                Debug.Log("******  -- StartCoroutine (DIIH_Stage2b_FadeOut (DII_Heavy_Root, 1f));");
                                StartCoroutine(DIIH_Stage2b_FadeOut(DII_Heavy_Root, 1.0f));
                                Debug.Log("^^^^^^  -- StartCoroutine (DIIH_Stage2_FadeOut (DII_Heavy_Root, 1f));");
                                StartCoroutine(DIIH_Stage2_FadeOut(DII_Heavy_Root, 1f));
                            }
                        }
                        else
                        {
                            Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- rocket_anim2_out: " + rocket_anim2_out);

                            // Stage 2 not yet out: the forward play is handed to
                            // DIIH_stage2_trigger_FWD with the stage_2 length. It is given
                            // currentGameObject, the object found by name, rather than the target
                            // located above.
                            StartCoroutine(DIIH_stage2_trigger_FWD(currentGameObject, animat["stage_2"].length));
                        }
                    }
                }
                else if (animationName == "stage_3")
                {
                    Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- rocket_anim2_out: " + rocket_anim2_out + "  --- rocket_anim2_available: " + rocket_anim2_available);
                    if (rocket_anim3_available)
                    {
                        if (rocket_anim3_out)
                        {
                            // Stage 3 out with stage 4 out: stage_4 reverses at normal speed and
                            // PreviousCustomBtn stays raised. Otherwise stage_3 reverses,
                            // PreviousCustomBtn is cleared and the reset button is hidden. Both
                            // paths start RocketShadowCtrl on the model found by name and fade
                            // over 1 s.
                            if (rocket_anim4_out)
                            {
                                Debug.Log("#######  AAA");

                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;

                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -1.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, 1.0f));
                            }
                            else
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                hideResetButton();

                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -1.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage3_FadeOut(DII_Heavy_Root, 1.0f));
                            }
                        }
                        else
                        {
                            // Forward stage 3: the reset button is shown, clipIsPlaying is raised
                            // and stage_3 plays from time 0 at speed 1. Setting time and speed
                            // here undoes the end time and negative speed a previous reverse left
                            // on the same state.
                            GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                            StartCoroutine(RocketShadowCtrl(currModel));

                            StartCoroutine(displayResetButton());

                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            clipIsPlaying = true;
                            animat["stage_3"].time = 0;
                            animat["stage_3"].speed = 1;
                            animat.Play("stage_3");
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_4")
                {
                    // Stage 4 mirrors stage 3. With stage 5 out it reverses stage_5, otherwise
                    // stage_4, each at -1 with a 1 s fade. When stage 4 is not out, stage_4 plays
                    // forward from 0.
                    Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- rocket_anim4_out: " + rocket_anim4_out + "  --- rocket_anim4_available: " + rocket_anim4_available);
                    if (rocket_anim4_available)
                    {
                        if (rocket_anim4_out)
                        {
                            if (rocket_anim5_out)
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_5";

                                animat["stage_5"].time = animat["stage_5"].length;
                                animat["stage_5"].speed = -1.0f;
                                animat.Play("stage_5");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage5_FadeOut(DII_Heavy_Root, 1.0f));
                            }
                            else
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -1.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, 1.0f));
                            }
                        }
                        else
                        {
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            clipIsPlaying = true;
                            animat["stage_4"].time = 0;
                            animat["stage_4"].speed = 1;
                            animat.Play(animationName);

                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_5")
                {
                    // When stage 5 is out, the clip reversed is stage_4, Globals records stage_4,
                    // and DIIH_Stage5_FadeOut runs for the full stage_4 length. When it is not
                    // out, stage_5 plays forward from 0.
                    Debug.Log("########  DeltaIIHeavy_model " + animationName + "  --- rocket_anim5_out: " + rocket_anim5_out + "  --- rocket_anim5_available: " + rocket_anim5_available);
                    if (rocket_anim5_available)
                    {
                        if (rocket_anim5_out)
                        {
                            Debug.Log("$$$ aaa $$$");
                            ReverseCustomAnim = true;

                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = animat["stage_4"].length;
                            animat["stage_4"].speed = -1.0f;
                            animat.Play("stage_4");
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(DIIH_Stage5_FadeOut(DII_Heavy_Root, animat["stage_4"].length));
                        }
                        else
                        {
                            Debug.Log("$$$ bbb $$$");
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_5";

                            clipIsPlaying = true;
                            animat["stage_5"].time = 0;
                            animat["stage_5"].speed = 1;
                            animat.Play(animationName);

                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "DeltaII_model")
            {
                // Delta II follows the same flag scheme with four stages and stores its _root as
                // DII_Root. Unlike the Heavy branch, its stage 1 cases call Play on stage_1 next
                // to starting the particle coroutines.
                Debug.Log("Animation clicked for DeltaII_model  -- animationName: " + animationName);
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    DII_Root = target.transform.Find("_root").gameObject;

                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    DII_Root = target.transform.Find("_root").gameObject;
                }

                if (animationName == "stage_1")
                {
                    Debug.Log("*************  -- rocket_anim1_available: " + rocket_anim1_available + "  -- rocket_anim1_out: " + rocket_anim1_out);
                    if (rocket_anim1_available)
                    {
                        // adjSpeed starts at 1 and becomes 3 only on the stage-1-out path after a
                        // Reset. The forward path below passes it unchanged, so it is still 1
                        // there.
                        float adjSpeed = 1.0f;
                        Debug.Log("DII -- stage_1  --  rocket_anim1_out: " + rocket_anim1_out);
                        if (rocket_anim1_out)
                        {
                            if (resetRocketAnim) adjSpeed = 3.0f;
                            // Only stage 1 out: stage_1 is started with speed -1 and time 0,
                            // clipIsPlaying is raised, and DII_Stage1ParticleControlREV receives
                            // adjSpeed.
                            if (!rocket_anim2_out && !rocket_anim3_out && !rocket_anim4_out)
                            {
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_1";

                                clipIsPlaying = true;
                                animat["stage_1"].time = 0;
                                animat["stage_1"].speed = -1;
                                animat.Play(animationName);
                                StartCoroutine(DII_Stage1ParticleControlREV(target, adjSpeed));
                                disableAnimationButtons(animPanelBtnList);
                            }
                            else if (rocket_anim2_out && !rocket_anim3_out && !rocket_anim4_out)
                            {

                                // Reset from stage 2: stage_2 runs back from its end at -3,
                                // RocketShadowCtrl starts on the model found by name, and the fade
                                // lasts length / 3 to match the faster playback.
                                hideResetButton();
                                Debug.Log("Reset From stage -2-");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -3.0f;
                                animat.Play("stage_2");
                                disableAnimationButtons(animPanelBtnList);
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));

                                StartCoroutine(DII_Stage2_FadeOut(DII_Root, animat["stage_2"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && !rocket_anim4_out)
                            {
                                Debug.Log("Reset From stage -3-");
                                Globals.Instance.currClipLength = animat.clip.length;

                                // Reset from stage 3: the same as the stage 2 reset one level up,
                                // with clipIsPlaying also raised and no RocketShadowCtrl started.
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currAnimClip = "stage_3";

                                clipIsPlaying = true;
                                // As in the other resets, stage_3 starts at its end at -3x.
                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                Debug.Log("3333333--DII_Stage3_FadeOut");
                                StartCoroutine(DII_Stage3_FadeOut(DII_Root, animat["stage_3"].length / 3f));


                            }
                            else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out)
                            {
                                // Stages 2 to 4 all out: stage_4 reverses at -3 like the other
                                // resets. Here PreviousCustomBtn is cleared, resetRocketAnim keeps
                                // its value, and hideResetButton is not called.
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(DII_Stage4_FadeOut(DII_Root, animat["stage_4"].length / 3f));
                            }
                        }
                        else
                        {
                            // Stage 1 not out: stage_1 plays forward from 0 and
                            // DII_Stage1ParticleControlFWD starts with adjSpeed, still 1 on this
                            // path.
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_1";

                            clipIsPlaying = true;
                            animat["stage_1"].time = 0;
                            animat["stage_1"].speed = 1;
                            animat.Play(animationName);
                            StartCoroutine(DII_Stage1ParticleControlFWD(target, adjSpeed));
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_2")
                {
                    Debug.Log("animationName: " + animationName + "  --  resetRocketAnim: " + resetRocketAnim);
                    if (rocket_anim2_available)
                    {
                        if (rocket_anim2_out)
                        {
                            // Stage 2 out with stage 3 out and stage 4 not: stage_3 reverses at
                            // -3. With both 3 and 4 out, stage_4 reverses at -3 instead. Both
                            // raise the three reset flags, hide the reset button and fade over
                            // length / 3.
                            if (rocket_anim3_out && !rocket_anim4_out)
                            {
                                hideResetButton();
                                Debug.Log("111-rocket_anim3_out && !rocket_anim4_out");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);


                                Debug.Log("9999999--DII_Stage3_FadeOut");
                                StartCoroutine(DII_Stage3_FadeOut(DII_Root, animat["stage_3"].length / 3f));
                            }
                            else if (rocket_anim3_out && rocket_anim4_out)
                            {
                                hideResetButton();
                                Debug.Log("222-rocket_anim3_out && rocket_anim4_out");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);

                                print("Reversing from stage 4");
                                StartCoroutine(DII_Stage4_FadeOut(DII_Root, animat["stage_4"].length / 3f));
                            }
                            else
                            {
                                // No later stage out: stage_2 itself plays back at -1.
                                // resetRocketAnim is cleared while PreviousCustomBtn stays raised,
                                // and the fade runs for the full stage_2 length because playback
                                // is at normal speed.
                                hideResetButton();
                                Debug.Log("333-       \t");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -1.0f;
                                animat.Play("stage_2");
                                disableAnimationButtons(animPanelBtnList);
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));


                                StartCoroutine(DII_Stage2_FadeOut(DII_Root, animat["stage_2"].length));
                            }
                        }
                        else
                        {
                            // Forward stage 2 calls no Play here. DII_stage2_trigger_FWD receives
                            // the model and 3, animationDelay receives the stage_2 length, the
                            // reset button is shown, and RocketShadowCtrl starts.
                            StartCoroutine(displayResetButton());
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                            GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                            StartCoroutine(DII_stage2_trigger_FWD(currModel, 3));
                            StartCoroutine(RocketShadowCtrl(currModel));

                            StartCoroutine(animationDelay(animat["stage_2"].length, animObj));
                        }
                    }
                }
                else if (animationName == "stage_3")
                {

                    if (rocket_anim3_available)
                    {
                        if (rocket_anim3_out)
                        {
                            // Stage 3 out with stage 4 out: stage_4 reverses at -1 with a
                            // full-length fade. Otherwise stage_3 reverses with a fade of length /
                            // 1.5, e.g. 3 s for a 4.5 s clip, and the reset button is hidden.
                            if (rocket_anim4_out)
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;

                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));


                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -1.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);


                                StartCoroutine(DII_Stage4_FadeOut(DII_Root, animat["stage_4"].length));
                            }
                            else
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                hideResetButton();

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                clipIsPlaying = true;
                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -1.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                Debug.Log("222222--DII_Stage3_FadeOut");
                                StartCoroutine(DII_Stage3_FadeOut(DII_Root, animat["stage_3"].length / 1.5f));
                            }
                        }
                        else
                        {
                            // Forward stage 3 plays from 0 and also starts DII_Stage3_FadeOut for
                            // the full stage_3 length.
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            clipIsPlaying = true;
                            animat["stage_3"].time = 0;
                            animat["stage_3"].speed = 1;
                            animat.Play("stage_3");
                            disableAnimationButtons(animPanelBtnList);
                            Debug.Log("3333333--DII_Stage3_FadeOut");
                            StartCoroutine(DII_Stage3_FadeOut(DII_Root, animat["stage_3"].length));
                        }
                    }
                }
                else if (animationName == "stage_4")
                {
                    if (rocket_anim4_available)
                    {
                        // Stage 4 out: stage_4 reverses with a full-length fade and
                        // PreviousCustomBtn is cleared. Not out: stage_4 plays forward from 0 and
                        // ReverseCustomAnim is cleared.
                        if (rocket_anim4_out)
                        {
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = false;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = animat["stage_4"].length;
                            animat["stage_4"].speed = -1.0f;
                            animat.Play("stage_4");
                            disableAnimationButtons(animPanelBtnList);
                            StartCoroutine(DII_Stage4_FadeOut(DII_Root, animat["stage_4"].length));
                        }
                        else
                        {
                            ReverseCustomAnim = false;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            clipIsPlaying = true;
                            animat["stage_4"].time = 0;
                            animat["stage_4"].speed = 1;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "PegasusXL_model")
            {
                // Pegasus XL uses five stages and stores its _root as PXL_Root. Several of its
                // reverse paths also switch off stage_02/thruster_stage_02 immediately and pass
                // that name to addOncetoIgnoreChildrenList.
                Debug.Log("Globals.Instance.currModel: " + Globals.Instance.currModel + "  --animationName: " + animationName + "  --ReverseCustomAnim: " + ReverseCustomAnim);
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    PXL_Root = target.transform.Find("_root").gameObject;

                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    PXL_Root = target.transform.Find("_root").gameObject;

                }

                // Stage 1 out: the reset cases run from the highest stage flagged out among 2 to
                // 5, each at -3 with a fade of length / 3. The final else covers stage 1 alone, or
                // any gap in the flags, and reverses stage_1 itself.
                if (animationName == "stage_1")
                {

                    if (rocket_anim1_available)
                    {
                        if (rocket_anim1_out)
                        {

                            if (rocket_anim2_out && !rocket_anim3_out && !rocket_anim4_out)
                            {
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -3.0f;
                                animat.Play("stage_2");
                                disableAnimationButtons(animPanelBtnList);
                                Debug.Log("#############  EEEEEEE");
                                print("111");
                                StartCoroutine(PXL_Stage2_FadeOut(PXL_Root, animat["stage_2"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && !rocket_anim4_out)
                            {
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);
                                print("222");
                                // The reset from stage 3 also deactivates the stage 2 thruster
                                // object at once and registers its name through
                                // addOncetoIgnoreChildrenList before the stage 3 fade starts.
                                PXL_Root.transform.Find("stage_02").transform.Find("thruster_stage_02").gameObject.SetActive(false);
                                addOncetoIgnoreChildrenList("thruster_stage_02");

                                StartCoroutine(PXL_Stage3_FadeOut(PXL_Root, animat["stage_3"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out && !rocket_anim5_out)
                            {

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);
                                print("333");

                                StartCoroutine(PXL_Stage4_FadeOut(PXL_Root, animat["stage_4"].length / 3f));
                            }
                            else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out && rocket_anim5_out)
                            {

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_5";

                                animat["stage_5"].time = animat["stage_5"].length;
                                animat["stage_5"].speed = -3.0f;
                                animat.Play("stage_5");
                                disableAnimationButtons(animPanelBtnList);
                                print("444");

                                StartCoroutine(PXL_Stage5_FadeOut(PXL_Root, animat["stage_4"].length / 3f));
                            }
                            else
                            {
                                // Stage 1 alone out, or flags matching no case above: stage_1
                                // reverses from its end at -1 and PXL_Stage1_FadeOut runs with 1.
                                // PreviousCustomBtn and resetRocketAnim are cleared.
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                resetRocketAnim = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_1";

                                animat["stage_1"].time = animat["stage_1"].length;
                                animat["stage_1"].speed = -1.0f;
                                animat.Play(animationName);
                                disableAnimationButtons(animPanelBtnList);
                                Debug.Log("Stage 2 OUT: " + rocket_anim2_out + " Stage 3 OUT: " + rocket_anim3_out + " Stage 4 OUT: " + rocket_anim4_out);
                                StartCoroutine(PXL_Stage1_FadeOut(PXL_Root, 1));
                            }
                        }
                        else
                        {
                            // Forward stage 1: stage_1 plays from 0 at speed 1, clipIsPlaying is
                            // raised, and no coroutine is started.
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_1";

                            animat["stage_1"].time = 0;
                            animat["stage_1"].speed = 1;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);

                            clipIsPlaying = true;
                        }
                    }
                }
                else if (animationName == "stage_2")
                {
                    Debug.Log("--  Pegasus-XL  --  animationName: " + animationName + "  --  rocket_anim2_available: " + rocket_anim2_available + "  --  rocket_anim2_out: " + rocket_anim2_out);
                    if (rocket_anim2_available)
                    {
                        if (rocket_anim2_out)
                        {
                            // Stage 2 out with stage 3 out: stage_3 reverses at -1, and
                            // PXL_Stage4_FadeOut runs over a third of the stage_3 length.
                            if (rocket_anim3_out)
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                Debug.Log("animationName: " + animationName + "  --AAAAA");
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -1.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(PXL_Stage4_FadeOut(PXL_Root, animat["stage_3"].length / 3f));
                            }
                            else
                            {
                                // Only stage 2 out: stage_2 reverses with a fade of length / 1.3,
                                // about 3 s for a 3.9 s clip. This branch also rewrites the stage
                                // flags directly: stage 2 is no longer out, stages 1 and 2 become
                                // available, and stage 3 becomes unavailable.
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));

                                Debug.Log("#############  FFFFFFFF");
                                Debug.Log("animationName: " + animationName + "  --BBBBB");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                hideResetButton();

                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -1.0f;
                                animat.Play(animationName);
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(PXL_Stage2_FadeOut(PXL_Root, (animat["stage_2"].length / 1.3f)));
                                rocket_anim2_out = false;

                                rocket_anim1_available = true;
                                rocket_anim2_available = true;
                                rocket_anim3_available = false;
                            }
                        }
                        else
                        {
                            // Forward stage 2: ReverseCustomAnim is cleared, the reset button is
                            // shown and stage_2 plays from 0.
                            Debug.Log("animationName: " + animationName + "  --CCCCC");
                            ReverseCustomAnim = false;
                            StartCoroutine(displayResetButton());
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            animat["stage_2"].time = 0;
                            animat["stage_2"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_3")
                {

                    if (rocket_anim3_available)
                    {
                        if (rocket_anim3_out)
                        {
                            // Stage 3 out with stage 4 out: stage_4 reverses and
                            // PXL_Stage5_FadeOut runs over length / 3. Otherwise stage_3 reverses
                            // with a length / 1.3 fade. Both paths switch off thruster_stage_02
                            // the same way the reset from stage 3 does.
                            if (rocket_anim4_out)
                            {
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                Debug.Log("animationName: " + animationName + "  --AAAAA");
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -1.0f;
                                animat.Play("stage_4");
                                PXL_Root.transform.Find("stage_02").transform.Find("thruster_stage_02").gameObject.SetActive(false);
                                addOncetoIgnoreChildrenList("thruster_stage_02");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(PXL_Stage5_FadeOut(PXL_Root, animat["stage_4"].length / 3f));
                            }
                            else
                            {
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));

                                Debug.Log("#############  FFFFFFFF");
                                Debug.Log("animationName: " + animationName + "  --BBBBB");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                hideResetButton();
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -1.0f;
                                animat.Play(animationName);
                                PXL_Root.transform.Find("stage_02").transform.Find("thruster_stage_02").gameObject.SetActive(false);
                                addOncetoIgnoreChildrenList("thruster_stage_02");

                                disableAnimationButtons(animPanelBtnList);


                                StartCoroutine(PXL_Stage3_FadeOut(PXL_Root, (animat["stage_3"].length / 1.3f)));
                            }
                        }
                        else
                        {
                            // Forward stage 3: the reset button is shown and stage_3 plays from 0
                            // at speed 1.
                            Debug.Log("animationName: " + animationName + "  --CCCCC");
                            StartCoroutine(displayResetButton());
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = 0;
                            animat["stage_3"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_4")
                {

                    if (rocket_anim4_available)
                    {
                        if (rocket_anim4_out)
                        {
                            // Stage 4 out: stage_5 reverses if stage 5 is also out, otherwise
                            // stage_4, each with a fade given 1. Not out: stage_4 plays forward
                            // and animationDelay waits its length.
                            if (rocket_anim5_out)
                            {
                                Debug.Log("animationName: " + animationName + "  --AAAAA");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_5";

                                animat["stage_5"].time = animat["stage_5"].length;
                                animat["stage_5"].speed = -1.0f;
                                animat.Play("stage_5");
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(PXL_Stage5_FadeOut(PXL_Root, 1));
                            }
                            else
                            {
                                Debug.Log("animationName: " + animationName + "  --BBBBB");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -1.0f;
                                animat.Play(animationName);
                                disableAnimationButtons(animPanelBtnList);
                                StartCoroutine(PXL_Stage4_FadeOut(PXL_Root, 1));
                            }
                        }
                        else
                        {
                            Debug.Log("animationName: " + animationName + "  --CCCCC");
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = 0;
                            animat["stage_4"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                            StartCoroutine(animationDelay(animat["stage_4"].length, animObj));
                        }
                    }
                }

                else if (animationName == "stage_5")
                {
                    Debug.Log("-- " + animationName + "  --  rocket_anim5_available: " + rocket_anim5_available + "  --rocket_anim5_out: " + rocket_anim5_out);
                    if (rocket_anim5_available)
                    {
                        // Stage 5 out: stage_5 reverses with PXL_Stage5_FadeOut given 1. Not out:
                        // thruster_stage_03 is registered through addOncetoIgnoreChildrenList
                        // before stage_5 plays forward, and animationDelay waits its length.
                        if (rocket_anim5_out)
                        {
                            ReverseCustomAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_5";

                            animat["stage_5"].time = animat["stage_5"].length;
                            animat["stage_5"].speed = -1.0f;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(PXL_Stage5_FadeOut(PXL_Root, 1));

                        }
                        else
                        {
                            addOncetoIgnoreChildrenList("thruster_stage_03");

                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_5";

                            animat["stage_5"].time = 0;
                            animat["stage_5"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                            StartCoroutine(animationDelay(animat["stage_5"].length, animObj));
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "ATLAS_V401_model")
            {
                // Atlas V 401 uses three stages and stores its _root as ATLASV401_Root. Its
                // stage_1 case does not test rocket_anim1_available, so it responds to every
                // stage_1 click.
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    ATLASV401_Root = target.transform.Find("_root").gameObject;

                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    ATLASV401_Root = target.transform.Find("_root").gameObject;
                }

                if (animationName == "stage_1")
                {
                    Debug.Log("^^^^^^^^^^^^^^^ 401 stage 1 rocket_anim1_available: " + rocket_anim1_available + "  --  rocket_anim1_out: " + rocket_anim1_out);
                    if (rocket_anim1_out)
                    {
                        // Stage 1 out: stage 2 out without 3 reverses stage_2 at -3, and 2 and 3
                        // out reverse stage_3 at -3, both with length / 3 fades. The stage 2 fade
                        // receives the target itself, while the stage 3 fade receives its _root
                        // child.
                        if (rocket_anim2_out && !rocket_anim3_out)
                        {
                            Debug.Log("@#@#@#@#@#@#@# Reset 401 from Stage 2");
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            animat["stage_2"].time = animat["stage_2"].length;
                            animat["stage_2"].speed = -3.0f;
                            animat.Play("stage_2");
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(ATLASV401_Stage2_FadeOut(target, animat["stage_2"].length / 3f));
                        }
                        else if (rocket_anim2_out && rocket_anim3_out)
                        {
                            Debug.Log("@#@#@#@#@#@#@# Reset 401 from Stage 3");
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = animat["stage_3"].length;
                            animat["stage_3"].speed = -3.0f;
                            animat.Play("stage_3");
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(ATLASV401_Stage3_FadeOut(target.transform.Find("_root").gameObject, animat["stage_3"].length / 3f));
                        }
                        else
                        {
                            // Stage 1 alone out, or stage 3 out without stage 2: no clip starts
                            // here, and ATLASV401_Stage1ParticleControlREV runs on the target with
                            // 1.
                            disableAnimationButtons(animPanelBtnList);
                            StartCoroutine(ATLASV401_Stage1ParticleControlREV(target, 1));
                        }
                    }
                    else
                    {
                        // Forward stage 1: stage_1 plays from 0 at speed 1 and
                        // ATLASV401_Stage1ParticleControlFWD starts on the target with 1.
                        Debug.Log("VVVVVVVVVVVV  ATLAS_V401  --  stage_1");
                        GameObject currModel = GameObject.Find(Globals.Instance.currModel);

                        disableAnimationButtons(animPanelBtnList);
                        Globals.Instance.currClipLength = animat.clip.length;
                        Globals.Instance.currAnimClip = "stage_1";

                        clipIsPlaying = true;
                        animat["stage_1"].time = 0;
                        animat["stage_1"].speed = 1;
                        animat.Play(animationName);

                        StartCoroutine(ATLASV401_Stage1ParticleControlFWD(target, 1));



                    }
                }
                // This is a separate if rather than an else if. animationName holds a single clip
                // name, so at most one of the stage cases matches.
                if (animationName == "stage_2")
                {
                    if (rocket_anim2_available)
                    {
                        if (rocket_anim2_out)
                        {
                            // Stage 2 out with stage 3 out: stage_3 reverses at -3 with the reset
                            // flags raised and the reset button hidden. Otherwise stage_2 reverses
                            // at -1, PreviousCustomBtn and resetRocketAnim are cleared, and its
                            // fade gets the target with 1 s.
                            if (rocket_anim3_out)
                            {
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));
                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);
                                Debug.Log("requesting Stage 3 play first");

                                StartCoroutine(ATLASV401_Stage3_FadeOut(ATLASV401_Root, animat["stage_3"].length / 3f));
                            }
                            else
                            {
                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                resetRocketAnim = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -1.0f;
                                animat.Play(animationName);
                                disableAnimationButtons(animPanelBtnList);

                                Debug.Log("StartCoroutine (ATLASV401_Stage2_FadeOut (ATLASV401_Root, 1f));");
                                StartCoroutine(ATLASV401_Stage2_FadeOut(target, 1f));
                            }
                        }
                        else
                        {
                            // Forward stage 2: RocketShadowCtrl starts, clipIsPlaying is raised
                            // and stage_2 plays from 0.
                            GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                            StartCoroutine(RocketShadowCtrl(currModel));

                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            clipIsPlaying = true;
                            animat["stage_2"].time = 0;
                            animat["stage_2"].speed = 1;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_3")
                {
                    Debug.Log("Atlas V 401  --  stage_3  -- rocket_anim3_available: " + rocket_anim3_available + "  --  rocket_anim3_out: " + rocket_anim3_out + "  --rocket_anim2_available" + rocket_anim2_available + "  --  rocket_anim2_out: " + rocket_anim2_out);
                    // Stage 3 out: stage_3 reverses with a full-length fade and the reset button
                    // is hidden. Not out: the reset button is shown and stage_3 plays forward from
                    // 0.
                    if (rocket_anim3_available)
                    {
                        if (rocket_anim3_out)
                        {
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = false;
                            hideResetButton();
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = animat["stage_3"].length;
                            animat["stage_3"].speed = -1.0f;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);

                            print("Reverse stage 3");
                            StartCoroutine(ATLASV401_Stage3_FadeOut(ATLASV401_Root, animat["stage_3"].length));

                        }
                        else
                        {
                            StartCoroutine(displayResetButton());
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = 0;
                            animat["stage_3"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "ATLAS_V551_model")
            {
                // Atlas V 551 uses four stages and stores its _root as ATLASV551_Root. The block
                // of logs prints all four available/out pairs before the stage cases run.
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    ATLASV551_Root = target.transform.Find("_root").gameObject;

                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    ATLASV551_Root = target.transform.Find("_root").gameObject;
                }
                Debug.Log("@#@#@#@#@#@#@#   --  animationName == " + animationName);
                Debug.Log("######### --  rocket_anim1_available: " + rocket_anim1_available + "  --  rocket_anim1_out: " + rocket_anim1_out);
                Debug.Log("######### --  rocket_anim2_available: " + rocket_anim2_available + "  --  rocket_anim2_out: " + rocket_anim2_out);
                Debug.Log("######### --  rocket_anim3_available: " + rocket_anim3_available + "  --  rocket_anim3_out: " + rocket_anim3_out);
                Debug.Log("######### --  rocket_anim4_available: " + rocket_anim4_available + "  --  rocket_anim4_out: " + rocket_anim4_out);


                if (animationName == "stage_1")
                {

                    if (rocket_anim1_out)
                    {
                        // Like the 401, stage 1 is not gated by rocket_anim1_available. With stage
                        // 1 out, a reset reverses at -3 the highest of stages 2, 3 or 4 that is
                        // out, and raises the three reset flags.
                        if (rocket_anim2_out && !rocket_anim3_out)
                        {
                            Debug.Log("@#@#@#@#@#@#@# Reset from Stage 2");

                            ReverseCustomAnim = true;
                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            animat["stage_2"].time = animat["stage_2"].length;
                            animat["stage_2"].speed = -3.0f;
                            animat.Play("stage_2");
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(ATLASV551_Stage2_FadeOut(ATLASV551_Root, animat["stage_2"].length / 3f));
                        }
                        else if (rocket_anim2_out && rocket_anim3_out && !rocket_anim4_out)
                        {
                            Debug.Log("@#@#@#@#@#@#@# Reset from Stage 3");

                            ReverseCustomAnim = true;
                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = animat["stage_3"].length;
                            animat["stage_3"].speed = -3.0f;
                            animat.Play("stage_3");
                            disableAnimationButtons(animPanelBtnList);

                            StartCoroutine(ATLASV551_Stage3_FadeOut(ATLASV551_Root, animat["stage_3"].length / 3f));
                        }
                        else if (rocket_anim2_out && rocket_anim3_out && rocket_anim4_out)
                        {

                            resetRocketAnim = true;
                            Debug.Log("@#@#@#@#@#@#@# Reset from Stage 4");

                            hideResetButton();

                            ReverseCustomAnim = true;
                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = animat["stage_4"].length;
                            animat["stage_4"].speed = -3.0f;
                            animat.Play("stage_4");
                            disableAnimationButtons(animPanelBtnList);

                            // The model rotation runs for a quarter of the stage_3 length, e.g. 2
                            // s for an 8 s clip, with 50 and 30 and ReverseCustomAnim, which is
                            // true by this point. The stage 4 fade also takes its time from
                            // stage_3: a third of its length.
                            StartCoroutine(rotateRocketModelAboutLocalY(currentGameObject, animat["stage_3"].length / 4f, 50, 30, ReverseCustomAnim));

                            StartCoroutine(ATLASV551_Stage4_FadeOut(ATLASV551_Root, animat["stage_3"].length / 3f));
                        }
                        else if (!rocket_anim2_out)
                        {
                            // Stage 2 not out: stage_1 is placed at its last frame with speed -1
                            // and the reset flags are raised. ATLASV551_Stage1ParticleControlREV
                            // receives the model found by name.
                            Debug.Log("@#@#@#@#@#@#@# Reset from Stage 1");
                            Debug.Log("VVVVVVVVVVVV  ATLAS_V551  --  stage_1  -- rocket_anim1_out: " + rocket_anim1_out + " -- rocket_anim1_available: " + rocket_anim1_available + "  --  rocket_anim2_available: " + rocket_anim2_available + "  --  rocket_anim3_available: " + rocket_anim3_available);
                            ReverseCustomAnim = true;

                            PreviousCustomBtn = true;
                            resetRocketAnim = true;
                            Globals.Instance.currClipLength = animat.clip.length;

                            disableAnimationButtons(animPanelBtnList);
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_1";

                            clipIsPlaying = true;
                            animat["stage_1"].time = animat["stage_1"].length;
                            animat["stage_1"].speed = -1;

                            GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                            StartCoroutine(ATLASV551_Stage1ParticleControlREV(currModel.transform.gameObject, 1));
                        }
                    }
                    else
                    {
                        // Forward stage 1: stage_1 plays from 0 at speed 1 and
                        // ATLASV551_Stage1ParticleControlFWD starts on the model found by name.
                        Debug.Log("VVVVVVVVVVVV  ATLAS_V551  --  stage_1");
                        GameObject currModel = GameObject.Find(Globals.Instance.currModel);

                        disableAnimationButtons(animPanelBtnList);
                        Globals.Instance.currClipLength = animat.clip.length;
                        Globals.Instance.currAnimClip = "stage_1";

                        clipIsPlaying = true;
                        animat["stage_1"].time = 0;
                        animat["stage_1"].speed = 1;
                        animat.Play(animationName);

                        StartCoroutine(ATLASV551_Stage1ParticleControlFWD(currModel.transform.gameObject, 1));



                    }
                }

                if (animationName == "stage_2")
                {
                    Debug.Log("VVVVVVVVVVVV  ATLAS_V551  --  stage_2  -- rocket_anim1_available: " + rocket_anim1_available + "  --  rocket_anim1_out:" + rocket_anim1_out + "  --  rocket_anim2_out: " + rocket_anim2_out + "  --  rocket_anim3_out: " + rocket_anim3_out);
                    if (rocket_anim2_available)
                    {
                        if (rocket_anim2_out)
                        {
                            // Stage 2 out with stage 3 out and 4 not: stage_3 reverses at -3. The
                            // button reset timer and the model rotation both run for a fixed 4.33
                            // s; the rotation gets 30 and 20 and ReverseCustomAnim, which is true.
                            // The fade uses a third of the stage_2 length.
                            if (rocket_anim3_out && !rocket_anim4_out)
                            {
                                Debug.Log("VVVVVVVVVVVV  ATLAS_V551 AAA");

                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_3";

                                animat["stage_3"].time = animat["stage_3"].length;
                                animat["stage_3"].speed = -3.0f;
                                animat.Play("stage_3");
                                disableAnimationButtons(animPanelBtnList);
                                StartCoroutine(rocketAnimButtonResetTimer(4.33f, ReverseCustomAnim));
                                StartCoroutine(rotateRocketModelAboutLocalY(currentGameObject, 4.33f, 30, 20, ReverseCustomAnim));

                                StartCoroutine(ATLASV551_Stage3_FadeOut(ATLASV551_Root, animat["stage_2"].length / 3f));
                            }
                            else if (rocket_anim3_out && rocket_anim4_out)
                            {
                                // Stages 3 and 4 out: stage_4 reverses at -3 and the reset button
                                // is hidden. The fixed timers are 4.13 s, with 50 and 30 for the
                                // rotation, and the fade uses a third of the stage_3 length.
                                Debug.Log("VVVVVVVVVVVV  ATLAS_V551 BBB");

                                hideResetButton();
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = true;
                                resetRocketAnim = true;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_4";

                                animat["stage_4"].time = animat["stage_4"].length;
                                animat["stage_4"].speed = -3.0f;
                                animat.Play("stage_4");
                                disableAnimationButtons(animPanelBtnList);
                                StartCoroutine(rocketAnimButtonResetTimer(4.13f, ReverseCustomAnim));
                                StartCoroutine(rotateRocketModelAboutLocalY(currentGameObject, 4.13f, 50, 30, ReverseCustomAnim));

                                StartCoroutine(ATLASV551_Stage4_FadeOut(ATLASV551_Root, animat["stage_3"].length / 3f));
                            }
                            else
                            {
                                // No later stage out: stage_2 reverses at -1 with a full-length
                                // fade. PreviousCustomBtn and resetRocketAnim are cleared, and
                                // RocketShadowCtrl starts after the fade.
                                Debug.Log("VVVVVVVVVVVV  ATLAS_V551 CCC");
                                ReverseCustomAnim = true;
                                PreviousCustomBtn = false;
                                resetRocketAnim = false;
                                Globals.Instance.currClipLength = animat.clip.length;
                                Globals.Instance.currAnimClip = "stage_2";

                                animat["stage_2"].time = animat["stage_2"].length;
                                animat["stage_2"].speed = -1.0f;
                                animat.Play(animationName);
                                disableAnimationButtons(animPanelBtnList);

                                StartCoroutine(ATLASV551_Stage2_FadeOut(ATLASV551_Root, animat["stage_2"].length));

                                GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                                StartCoroutine(RocketShadowCtrl(currModel));
                            }
                        }
                        else
                        {
                            // Forward stage 2: stage_2 plays from 0, ReverseCustomAnim is cleared
                            // after Play, and RocketShadowCtrl starts on the model found by name.
                            Debug.Log("VVVVVVVVVVVV  ATLAS_V551  -- DDD");
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_2";

                            clipIsPlaying = true;
                            animat["stage_2"].time = 0;
                            animat["stage_2"].speed = 1;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);
                            ReverseCustomAnim = false;

                            GameObject currModel = GameObject.Find(Globals.Instance.currModel);
                            StartCoroutine(RocketShadowCtrl(currModel));
                        }
                    }
                }
                else if (animationName == "stage_3")
                {
                    Debug.Log("VVVVVVVVVVVV  ATLAS_V551  --  stage_3  --   --  rocket_anim1_out:" + rocket_anim1_out + "  --  rocket_anim2_out: " + rocket_anim2_out + "  --  rocket_anim3_out: " + rocket_anim3_out + "  -- rocket_anim2_available: " + rocket_anim2_available + "  -- rocket_anim3_available: " + rocket_anim3_available);
                    if (rocket_anim3_available)
                    {
                        // Stage 3 out: stage_3 reverses with a full-length fade and the reset
                        // button is hidden. Not out: the reset button is shown and stage_3 plays
                        // forward from 0.
                        if (rocket_anim3_out)
                        {
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = false;
                            hideResetButton();
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = animat["stage_3"].length;
                            animat["stage_3"].speed = -1.0f;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);
                            Debug.Log("******************* AAAAAAAA  stage: " + animationName);

                            StartCoroutine(ATLASV551_Stage3_FadeOut(ATLASV551_Root, animat["stage_3"].length));
                        }
                        else
                        {
                            Debug.Log("******************* BBBBBBBB  stage: " + animationName);

                            StartCoroutine(displayResetButton());
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_3";

                            animat["stage_3"].time = 0;
                            animat["stage_3"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
                else if (animationName == "stage_4")
                {
                    Debug.Log("VVVVVVVVVVVV  ATLAS_V551  --  stage_4  -- rocket_anim2_available: " + rocket_anim2_available + "  --  rocket_anim1_out:" + rocket_anim1_out + "  --  rocket_anim2_out: " + rocket_anim2_out + "  --  rocket_anim3_out: " + rocket_anim3_out + "  --  rocket_anim4_out: " + rocket_anim4_out);
                    if (rocket_anim4_available)
                    {
                        if (rocket_anim4_out)
                        {
                            // Reversing stage 4 first deactivates _root/2nd_stage_centaur/Centaur
                            // Thruster under the object found by name, then plays stage_4 back at
                            // -1 with a full-length fade. Not out: stage_4 plays forward from 0.
                            currentGameObject.transform.Find("_root").Find("2nd_stage_centaur").Find("Centaur Thruster").gameObject.SetActive(false);
                            ReverseCustomAnim = true;
                            PreviousCustomBtn = false;
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = animat["stage_4"].length;
                            animat["stage_4"].speed = -1.0f;
                            animat.Play(animationName);
                            disableAnimationButtons(animPanelBtnList);
                            Debug.Log("******************* AAAAAAAA  stage: " + animationName);

                            StartCoroutine(ATLASV551_Stage4_FadeOut(ATLASV551_Root, animat["stage_4"].length));
                        }
                        else
                        {
                            Debug.Log("******************* BBBBBBBB  stage: " + animationName);
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_4";

                            animat["stage_4"].time = 0;
                            animat["stage_4"].speed = 1;
                            animat.Play(animationName);
                            clipIsPlaying = true;
                            disableAnimationButtons(animPanelBtnList);
                        }
                    }
                }
            }

            else if (Globals.Instance.currModel == "PPOD_model")
            {
                // PPOD is a single-stage toggle. Each stage_1 click clears PreviousCustomBtn,
                // resetRocketAnim and clipIsPlaying, then flips rocket_anim1_out itself and sets
                // Globals.Instance.currRocketStage: 1 after the reverse, 2 after the forward play.
                // PPOD_move runs with 1.3 on both paths.
                GameObject target;
                if (!Globals.Instance.isManualMode)
                {
                    target = rocket_T.transform.FindChild(Globals.Instance.currModel).gameObject;
                    PPOD_Root = target.transform.Find("_root").gameObject;
                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    PPOD_Root = target.transform.Find("_root").gameObject;
                }

                if (animationName == "stage_1")
                {
                    PreviousCustomBtn = false;
                    resetRocketAnim = false;
                    clipIsPlaying = false;
                    if (rocket_anim1_available)
                    {
                        if (rocket_anim1_out)
                        {
                            Debug.Log("@@@@@@@AAAA");
                            ReverseCustomAnim = true;
                            disableAnimationButtons(animPanelBtnList);
                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_1";

                            animat["stage_1"].time = animat["stage_1"].length;
                            animat["stage_1"].speed = -1.0f;
                            animat.Play(animationName);
                            StartCoroutine(PPOD_move(target, 1.3f));
                            rocket_anim1_out = false;
                            Globals.Instance.currRocketStage = 1;

                        }
                        else
                        {
                            Debug.Log("@@@@@@@BBBB");

                            ReverseCustomAnim = false;
                            disableAnimationButtons(animPanelBtnList);

                            Globals.Instance.currClipLength = animat.clip.length;
                            Globals.Instance.currAnimClip = "stage_1";

                            animat["stage_1"].time = 0;
                            animat["stage_1"].speed = 1;
                            animat.Play(animationName);
                            StartCoroutine(PPOD_move(target, 1.3f));
                            Debug.Log("rocket_anim1_out = true;");
                            rocket_anim1_out = true;
                            Globals.Instance.currRocketStage = 2;
                        }
                    }
                }
            }
            else if (Globals.Instance.currModel == "Rover_model")
            {
                // Rover: animat is switched to the rover's own Animation. In pick mode the tracked
                // name chooses the wrapper under defaultTarget or roverTarget. With any other
                // trackedName, target stays null and animat keeps the component from the object
                // named currModel.
                GameObject target = null;
                GameObject rover_wrapper = defaultTarget.transform.FindChild("rover_wrapper").gameObject;
                if (!Globals.Instance.isManualMode)
                {
                    if (Globals.Instance.isPickMode)
                    {
                        if (Globals.Instance.trackedName == "spacecraft3d")
                        {
                            rover_wrapper = defaultTarget.transform.FindChild("rover_wrapper").gameObject;
                            target = rover_wrapper.transform.Find(Globals.Instance.currModel).gameObject;
                            animat = target.GetComponent<Animation>();
                        }
                        else if (Globals.Instance.trackedName == "curiosity_rover_scaled")
                        {
                            rover_wrapper = roverTarget.transform.FindChild("rover_wrapper").gameObject;
                            target = rover_wrapper.transform.Find(Globals.Instance.currModel).gameObject;
                            animat = target.GetComponent<Animation>();
                        }
                    }
                    else
                    {
                        target = rover_wrapper.transform.FindChild(Globals.Instance.currModel).gameObject;
                        animat = target.GetComponent<Animation>();
                    }
                }
                else
                {
                    target = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                    animat = target.GetComponent<Animation>();
                }


                // The arm's out state lives in Globals.Instance.roverArmOut rather than in the
                // entry. forward is false right after the toggle picked the forward clip, so with
                // the arm already out that choice is overridden: Rewind, speed -1 and time at the
                // end make the arm clip run backward.
                if (animationName == "arm")
                {
                    if (Globals.Instance.roverArmOut == true && animObj.forward == false)
                    {
                        Debug.Log("############ should only apply if arm is out and click suggested forward");
                        animat.Rewind();
                        if (animObj.setSpeed) animat[animationName].speed = -1;
                        if (animObj.setTimeEqLength) animat[animationName].time = animat[animationName].length;
                    }
                    Debug.Log("animat [animationName].speed: " + animat[animationName].speed + " -- Globals.Instance.roverArmOut: " + Globals.Instance.roverArmOut);
                    animat.Play(animationName);
                    // roverArmOut flips on every arm press, whichever direction played.
                    // animationDelay waits the clip length, and RoverShadowCtrl receives the rover
                    // and its Animation.
                    Globals.Instance.roverArmOut = !Globals.Instance.roverArmOut;
                    StartCoroutine(animationDelay(animat[animationName].length, animObj));
                    StartCoroutine(RoverShadowCtrl(target, animat));

                }
                else
                {
                    // Other rover clips play as the toggle chose them; roverFlipped only changes
                    // the log text.
                    if (roverFlipped)
                    {
                        Debug.Log("roverFlipped == true.  --animationName: " + animationName);
                    }
                    else
                    {
                        Debug.Log("roverFlipped == false.  --animationName: " + animationName);
                    }
                    animat.Play(animationName);
                    StartCoroutine(animationDelay(animat[animationName].length, animObj));
                }
            }
            else
            {
                // Any other model plays the chosen clip on its own Animation.
                animat.Play(animationName);
                // animationDelay waits the chosen clip's length. For a reverse clip started at its
                // end with speed -1, that length is also its play time.
                StartCoroutine(animationDelay(animat[animationName].length, animObj));
            }
        }
    }
}
