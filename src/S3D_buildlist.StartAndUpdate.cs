/*
 * Runs the per-frame behaviour of the spacecraft viewer. Update reacts to orientation changes and
 * dims the manual-mode button while a rocket stage is active. It also animates parts of two
 * spacecraft models, and watches the playing stage clip: past fixed progress points it starts
 * per-model fade coroutines and rewrites the rocket_animN_available/_out flags that decide which
 * stage can play next. Update then applies held manual-button rotations and treats Escape as a
 * back button through the Scene, Spacecraft, Category and Home modes. FixedUpdate runs a
 * six-second footer timer and then eases the footer panel back to its default height. Start caches
 * scene objects, registers pan and pinch gestures and requests the remote manifest; the other
 * methods rely on its cached references and on shared state in Globals.Instance.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;




public partial class S3D_buildlist : MonoBehaviour 
{


	/// <summary>
	/// Start overwrites any Inspector value with the scene object named Lights_pointDown.
	/// </summary>
	public GameObject lightSet_Top;
	/// <summary>
	/// Start overwrites any Inspector value with the scene object named Lights_pointUp.
	/// </summary>
	public GameObject lightSet_Bottom;

     /// <summary>
     /// Each block below is checked independently every frame, so several can act in the same
     /// frame, for example an orientation change while a stage clip is being watched.
     /// </summary>
     void Update() 
     { 
     
          // Orientation is compared as strings; storing the new value before reOrientScreen means
          // the re-layout runs once per change, not once per frame.
          if(Globals.Instance.currOrientation.CompareTo(Screen.orientation.ToString()) != 0)
          {
               Debug.Log("Update() -- reOrientScreen()");
               Globals.Instance.currOrientation = Screen.orientation.ToString();
               reOrientScreen();
          }
                
               // GameObject.Find only returns active objects, so this reference is refreshed every
               // frame while the details view is open and is null when description_img is inactive
               // or absent.
               if (isViewingDetails)
                    infoImgHeight = GameObject.Find("description_img");

          
               // The button styling applies only in Scene mode and only to models whose names
               // contain one of the two substrings, so "ATLAS_V551_model" matches.
               if(Globals.Instance.currMode == "Scene")
               {
                    if(Globals.Instance.currModel == null)
                         Debug.Log("Globals.Instance.currModel == null");

                    if (Globals.Instance.currModel.Contains("ATLAS_V551") || Globals.Instance.currModel.Contains("DeltaIIHeavy"))
                    {
                        GameObject manualModeBtn = GameObject.Find("btn_manualMode");
                        if(manualModeBtn != null)
                        {
                            // Any stage other than 0 makes the label fully transparent and the
                            // icon half transparent, which marks manual mode as unavailable while
                            // a stage is in play.
                            if(Globals.Instance.currRocketStage != 0)
                            {
                                manualModeBtn.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, 0);
                                manualModeBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.5f);
                            }
                            else
                            {
                                // The label is restored only if its alpha is not already 0.
                                // Example: stage 2 sets alpha to 0; back at stage 0 the test
                                // fails, so the label stays hidden while the icon returns to full
                                // opacity.
                                if (manualModeBtn.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color.a != 0)
                                    manualModeBtn.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, 1);
                                manualModeBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
                            }
                        }   
                    }
               }

               
               // SAPCECRAFT -- Model Specific -- SPIN // SMAP MODEL
               // SPIN ANTENNA
               if(Globals.Instance.selectedSpacecraftIndex != 0)
               {
                    // Model-specific motion runs only when a spacecraft is selected (index not 0).
                    // For SMAP_model, arm_etc spins at -90 degrees per second about its local z
                    // axis; multiplying by Time.deltaTime keeps the speed the same at any frame
                    // rate.
                    if(Globals.Instance.currModel == "SMAP_model")
                    {
                         GameObject antenna_dish = GameObject.Find("arm_etc");
                         
                         if(antenna_dish != null)
                         {
                              antenna_dish.transform.Rotate(0, 0, -1 * 90 * Time.deltaTime);
                         }
                    }
                    // The model is looked up under the parent that is active for the current mode,
                    // because the same model name exists under several targets.
                    if(Globals.Instance.currModel == "Descent_model")
                    {
                         // VISIBILITY SENSOR
                         GameObject currModelGO;
                         // In manual mode the model sits under manualMode_R, in pick mode under its
                         // own descent target; otherwise it sits under the tracked default target.
                         // The lookup must match the active parent.
                         if(Globals.Instance.isManualMode)
                              currModelGO = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;
                         else if(Globals.Instance.isPickMode)
                              currModelGO = descentTarget.transform.Find(Globals.Instance.currModel).gameObject;
                         else
                              currModelGO = defaultTarget.transform.Find(Globals.Instance.currModel).gameObject;
                         
                         // The sensor only pulses while the model is flagged visible, which avoids
                         // scaling hidden geometry.
                         if(Globals.Instance.modelVisible)
                         {
                              GameObject visionSensor = currModelGO.transform.Find("_root_001").gameObject;
                              Transform[] children = visionSensor.GetComponentsInChildren<Transform>();
                              // The z scale swings between 0.9 and 1.1. Mathf.Sin takes radians,
                              // so 75 radians per second is about 11.9 cycles per second.
                              float sclOffset = 1 + Mathf.Sin(Time.time * 75) * 0.1f;
                              Vector3 currScl = new Vector3(1f, 1f, sclOffset);
                              
                              // Index 0 is _root_001's own Transform, which
                              // GetComponentsInChildren includes, so only its descendants pulse
                              // and the root keeps its scale.
                              for(int i = 1; i < children.Length; i++)
                                   children[i].localScale = currScl;
                         }
                    }
               }
               
          
          // SHUTDOWN CLIP IS PLAYING -- check for additional animations to follow currently playing animation
          if(clipIsPlaying)
          {
               // The stage clip is checked at three progress points, 0.3, 0.5 and 0.75, in that
               // order. Each model/stage pair starts its fade and sets the flags that enable the
               // next stage buttons, then clears clipIsPlaying so the pair is handled once per
               // play.
               string currAnimation = Globals.Instance.currAnimClip;

               // normalizedTime is progress as a fraction of the clip length, so 0.3 means 30
               // percent through.
               if(animat[Globals.Instance.currAnimClip].normalizedTime > 0.3f)
               { 
                    if(currAnimation == "stage_1")
                    {
                         if(Globals.Instance.currModel == "PegasusXL_model")
                         {                              
                              // PegasusXL stage_1 toggles on each play. First play:
                              // rocket_anim1_out is false, so stage 2 is enabled and the flag
                              // becomes true. Next play: the flag is true, so stage 2 is disabled
                              // and the flag resets to false.
                              StartCoroutine(PXL_Stage1_FadeOut(PXL_Root, 0.8f));

                              if(rocket_anim1_out)
                              {
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = false;
                                   rocket_anim3_available = false;
                                   rocket_anim2_out = false;
                                   rocket_anim1_out = false;
                                   clipIsPlaying = false;
                              }
                              else
                              {
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = false;
                                   rocket_anim1_out = true;
                                   rocket_anim2_out = false;
                                   clipIsPlaying = false;
                              }
                              
                              
                         }
                    }
                    else if(currAnimation == "stage_2")
                    {
                         if(Globals.Instance.currModel == "ATLAS_V401_model")
                         {
                              Debug.Log("clipIsPlaying: "+clipIsPlaying+"  --   model: "+Globals.Instance.currModel);

                              // For ATLAS_V401 stage 2 the fade targets the root's parent, and the
                              // availability flags are left as they are.
                              StartCoroutine(ATLASV401_Stage2_FadeOut(ATLASV401_Root.transform.parent.gameObject, 1f));
                              clipIsPlaying = false;
                         }
                    }
                    else if(currAnimation == "stage_4")
                    {
                         if(Globals.Instance.currModel == "ATLAS_V551_model")
                         {
                              Debug.Log("WWWWWWWWWWWW  ATLAS_V551_model  stage 4  clip Is Playing");
                              // ATLAS_V551 stage_4 is handled at 30 percent, not 75. It enables
                              // stages 3 and 4, marks stage 4 as out, and disables stages 1 and 2.
                              StartCoroutine(ATLASV551_Stage4_FadeOut(ATLASV551_Root, 1f));

                              rocket_anim1_available = false;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              rocket_anim4_out = true;
                              clipIsPlaying = false;
                         }
                    }
               }
               
               // rocket_anim1b_available guards this fade so it starts only once per play, even
               // though normalizedTime stays above 0.5 for many frames.
               if(animat[Globals.Instance.currAnimClip].normalizedTime > 0.5f )
               {
                    if(Globals.Instance.currAnimClip == "stage_2" && rocket_anim1b_available && Globals.Instance.currModel == "DeltaIIHeavy_model")
                    {
                         Debug.Log("^^^^^^  -- StartCoroutine(DIIH_Stage2_FadeOut(DII_Heavy_Root, 1f));");
                         StartCoroutine(DIIH_Stage2_FadeOut(DII_Heavy_Root, 1f));
                         rocket_anim1b_available = false;
                    }
               }
               // The 75 percent point is where most models swap their stage flags. The 0.5 block
               // above runs first in the same frame, so the DeltaIIHeavy stage_2 fade has already
               // started when these flags change.
               if(animat[Globals.Instance.currAnimClip].normalizedTime > 0.75f)
               {
                    if(currAnimation == "stage_2")
                    {
                         if(Globals.Instance.currModel == "DeltaIIHeavy_model")
                         {
                              // DeltaIIHeavy stage_2 leaves stage 1 enabled always. Stage 2 stays
                              // enabled only if stage 1 is not marked out, and rocket_anim2_out is
                              // reset either way.
                              if(rocket_anim1_out)
                              {
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = false;
                                   rocket_anim3_available = false;
                                   rocket_anim4_available = false;
                              }
                              else
                              {
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = false;
                                   rocket_anim4_available = false;
                              }     
                              
                              rocket_anim2_out = false;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "PegasusXL_model")
                         {
                              Debug.Log("#############  DDDDDDDD");
                              GameObject currPXL_Model = GameObject.Find(Globals.Instance.currModel);
                              
                              // PegasusXL stage_2 toggles like stage_1. When not yet out it
                              // enables stages 2 and 3, disables stage 1 and marks stage 2 out. On
                              // the following play it re-enables stages 1 and 2 and clears the
                              // mark.
                              if(rocket_anim2_out)
                              {
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = false;
                                   rocket_anim4_available = false;
                                   
                                   rocket_anim2_out = false;
                              }
                              else
                              {
                                   rocket_anim1_available = false;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = true;
                                   rocket_anim4_available = false;
                                   
                                   rocket_anim2_out = true;
                              }
                              
                              StartCoroutine(PXL_Stage2_FadeOut(PXL_Root, 1f));
                              
                              clipIsPlaying = false;                                                         
                         }
                         else if(Globals.Instance.currModel == "DeltaII_model")
                         {
                              // DeltaII stage_2 starts no fade here. The log only reports the
                              // stage_1 length, and watching stops.
                              Debug.Log("~~~~~~~~~~~~~ 34567 Update: currAnimation == \"stage_2\" ... about to start  DII_Stage2_FadeOut(DII_Root, "+animat["stage_1"].length+")");

                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "ATLAS_V551_model")
                         {
                              Debug.Log("WWWWWWWWWWWW  ATLAS_V551_model  stage 2  clip Is Playing");
                              StartCoroutine(ATLASV551_Stage2_FadeOut(ATLASV551_Root, 1f));
                              
                              // ATLAS_V551 stage_2 uses the same out/back toggle as PegasusXL,
                              // without touching rocket_anim4_available.
                              if(rocket_anim2_out)
                              {
                                   Debug.Log("123");
                                   rocket_anim1_available = true;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = false;
                                   rocket_anim2_out = false;
                              }
                              else
                              {
                                   Debug.Log("456");
                                   rocket_anim1_available = false;
                                   rocket_anim2_available = true;
                                   rocket_anim3_available = true;
                                   rocket_anim2_out = true;
                              }
                              
                              clipIsPlaying = false;
                         }
                    }
                    else if(currAnimation == "stage_3")
                    {
                         Debug.Log("*********  currAnimation == \"stage_3\"  ");
                         
                         if(Globals.Instance.currModel == "DeltaIIHeavy_model")
                         {
                              // The thruster fade gets fadeRate*0.8 = 0.24 as its last argument,
                              // alongside 1f and 0f.
                              float fadeRate = 0.3f;
                              
                              StartCoroutine(fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("stage_01").Find("Delta_Liquid Thruster").gameObject, 1f, 0f, fadeRate*0.8f));
                              
                              StartCoroutine(DIIH_Stage3_FadeOut(DII_Heavy_Root, 1f));
                              Debug.Log("StartCoroutine(DIIH_Stage3_FadeOut(DII_Heavy_Root, 1f));");
                              rocket_anim1_available = false;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              rocket_anim5_available = false;
                              rocket_anim3_out = true;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "ATLAS_V401_model")
                         {                             
                              // ATLAS_V401 stage_3 passes the stage_2 clip length as the fade
                              // argument instead of the fixed 1f the other models use.
                              StartCoroutine(ATLASV401_Stage3_FadeOut(ATLASV401_Root, animat["stage_2"].length));
                              rocket_anim1_available = false;
                              rocket_anim2_available = true;
                              rocket_anim3_available = true;
                              rocket_anim3_out = true;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "DeltaII_model")
                         {
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "PegasusXL_model")
                         {
                              StartCoroutine(PXL_Stage3_FadeOut(PXL_Root, 1f));
                              GameObject PXL_Model = GameObject.Find(Globals.Instance.currModel);
                              // The PegasusXL shadow coroutine receives the model found by name in
                              // the whole scene, so that name must be unique among active objects.
                              StartCoroutine(RocketShadowCtrl(PXL_Model));
                              
                              Debug.Log("#############  DDDDDDDD");
                              
                              // prime for stage 4
                              rocket_anim1_available = false;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              rocket_anim3_out = true;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "ATLAS_V551_model")
                         {
                              Debug.Log("WWWWWWWWWWWW  ATLAS_V551_model  stage 3  clip Is Playing");
                              
                              StartCoroutine(ATLASV551_Stage3_FadeOut(ATLASV551_Root, 1f));
                              
                              rocket_anim1_available = true;
                              rocket_anim2_available = true;
                              rocket_anim3_available = true;
                              rocket_anim3_out = true;
                              clipIsPlaying = false;
                         }
                    }
                    else if(currAnimation == "stage_4")
                    {
                         if(Globals.Instance.currModel == "DeltaIIHeavy_model")
                         {               
                              // DeltaIIHeavy stage_4 enables stages 3 and 4 but sets
                              // rocket_anim4_out to false, unlike PegasusXL, which sets it to
                              // true.
                              StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, 1f));
                              Debug.Log("StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, 1f));");
                              rocket_anim1_available = false;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              rocket_anim4_out = false;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "DeltaII_model")
                         {
                              // DeltaII stage_4 fades with the stage_4 clip length and leaves
                              // every flag unchanged.
                              StartCoroutine(DII_Stage4_FadeOut(DII_Root, animat["stage_4"].length));
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "PegasusXL_model")
                         {
                              StartCoroutine(PXL_Stage4_FadeOut(PXL_Root, 1f));                              
                              
                              Debug.Log("#############  FFFFFFFF");

                              rocket_anim1_available = false;
                              rocket_anim2_available = false;
                              rocket_anim3_available = false;
                              rocket_anim4_available = true; 
                              rocket_anim5_available = true; 
                              rocket_anim4_out = true;
                              clipIsPlaying = false;
                         }
                    }
                    else if(currAnimation == "stage_5")
                    {
                         // Stage_5 for both models re-enables stages 1, 3 and 4 and keeps stage 2
                         // disabled. No _out flag is changed.
                         if(Globals.Instance.currModel == "DeltaIIHeavy_model")
                         {
                              StartCoroutine(DIIH_Stage5_FadeOut(DII_Heavy_Root, 1f));
                              Debug.Log("StartCoroutine(DIIH_Stage5_FadeOut(DII_Heavy_Root, 1f));");
                              rocket_anim1_available = true;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              clipIsPlaying = false;
                         }
                         else if(Globals.Instance.currModel == "PegasusXL_model")
                         { 
                              StartCoroutine(PXL_Stage5_FadeOut(PXL_Root, 1f));

                              
                              rocket_anim1_available = true;
                              rocket_anim2_available = false;
                              rocket_anim3_available = true;
                              rocket_anim4_available = true;
                              clipIsPlaying = false;                              
                         }
                    }
               } 
          }
          
          // MANUAL MODE ANIMS -- DOWN PSUEDO ANIM LERP -- ELEVATION ANTENNA
          if(Globals.Instance.manaulBtnHeld)
          {
               Debug.Log("Update() -- Globals.Instance.manaulBtnHeld: "+Globals.Instance.manaulBtnHeld);
               
               // The held button's name (for example "Up" or "Down") selects its
               // ManualAnimationObj. Up and Down are separate entries, so each carries its own
               // node, axis, rate and constraint. The as-cast yields null if the entry is another
               // type.
               ManualAnimationObj animObj = animObjs[Globals.Instance.currManualAnim] as ManualAnimationObj;
               GameObject node = GameObject.Find(animObj.node);
               
               Debug.Log("node: "+node.name);
               // GameObject.Find matches the first active object with that name anywhere in the
               // scene. For azimuth and elevation the node is re-resolved inside the current
               // model's _root hierarchy, so the loaded model's joint is driven. The null-check
               // logs only report which level of the path is missing.
               if(animObj.node == "azimuth")
               {
                    Debug.Log("animObj.node == \"azimuth\"");
                    if(GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root") == null)
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") == null");
                    else
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") != null");
                    
                    if(GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth") == null)
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") == null");
                    else
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") != null");
                    
                    
                    node = GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild(animObj.node).gameObject;
               }
               else if(animObj.node == "elevation")
               {
                    Debug.Log("animObj.node == \"elevation\"");
                    if(GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root") == null)
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") == null");
                    else
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\") != null");
                    
                    
                    if(GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth") == null)
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") == null");
                    else
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\") != null");
                    
                    
                    if(GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth").transform.FindChild(animObj.node) == null)
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\").transform.FindChild(animObj.node) == null");
                    else
                         Debug.Log("GameObject.Find(Globals.Instance.currModel).transform.FindChild(\"_root\").transform.FindChild(\"azimuth\").transform.FindChild(animObj.node) != null");
                    
                    // Elevation sits under azimuth in the hierarchy, so its path is
                    // _root/azimuth/elevation.
                    node = GameObject.Find(Globals.Instance.currModel).transform.FindChild("_root").transform.FindChild("azimuth").transform.FindChild(animObj.node).gameObject;
               }
               else
               {
                    Debug.Log("!!!!!  -- animObj.node"+animObj.node);
               }

               // A constraint.x of -1 marks an unlimited joint, which rotates by axis*rate every
               // frame while the button is held.
               if(animObj.constraint.x != -1)
               {
                    Transform t = node.transform;

                    // The Up test reads the quaternion's x component, not an angle in degrees. Up
                    // rotates only while that component is above 0.01; Down always rotates.
                    if(Globals.Instance.currManualAnim == "Up")
                    {
                         if(t.transform.localRotation.x > 0.01f)
                         {
                              t.Rotate(animObj.axis, animObj.rate);
                         }
                    }
                    if(Globals.Instance.currManualAnim == "Down")
                    {
                         t.Rotate(animObj.axis, animObj.rate);
                    }
                    
                    // With a unit axis, the dot product picks that axis's Euler angle. Unity
                    // reports it in 0 to 360 degrees.
                    float axislocalAngle = Vector3.Dot(t.localEulerAngles, animObj.axis);
                    {
                         float axisRotation = Mathf.Clamp(axislocalAngle, animObj.constraint.x, animObj.constraint.y);
                         
                         // Writing axis*angle zeroes the other two Euler components. Example: axis
                         // (1,0,0), constraint (0,60) and a current x angle of 75 give (60,0,0).
                         node.transform.localEulerAngles = animObj.axis * axisRotation;
                    }
               }
               else
                    node.transform.Rotate(animObj.axis * animObj.rate);
          }

          // ESCAPE KeyCode      
          if(Input.GetKeyDown(KeyCode.Escape))
          {
               // Escape works as a back button and moves one level per press: Scene to previous,
               // Spacecraft to Category, Category to Home.
               Debug.Log("Update() -- Input.GetKeyDown (KeyCode.Escape): true");
               // EXIT FROM SCENE MODE
               if(Input.GetKeyDown(KeyCode.Escape) && Globals.Instance.currMode == "Scene")
               {
                    // Footer menus are reset before leaving scene mode, so the next scene starts
                    // with default footers.
                    resetFooterMenus();
                    exitSceneMode();
               }
               // EXIT FROM SPACECRAFT MODE > TO CATEGORY LIST MODE
               else if(Input.GetKeyDown(KeyCode.Escape) && Globals.Instance.currMode == "Spacecraft")
               {
                    // The category list is rebuilt before the mode string changes, so the list
                    // matches the new mode.
                    BuildCategoryList();
                    Globals.Instance.currMode = "Category";
               }
               // EXIT FROM CATEGORY LIST MODE > TO HOME MODE
               else if(Input.GetKeyDown(KeyCode.Escape) && Globals.Instance.currMode == "Category")
               {
                    selectSCV = homeVFooter.transform.FindChild("btn_selectspacecraft").gameObject;
                    selectSCH = homeHFooter.transform.FindChild("btn_selectspacecraft_2").gameObject;
                    
                    GameObject eventSystem = GameObject.Find("EventSystem");
                    // The EventSystem keeps a single selected object, so after both calls the
                    // horizontal footer button is the selection.
                    eventSystem.GetComponent<EventSystem>().SetSelectedGameObject(selectSCV, null);
                    eventSystem.GetComponent<EventSystem>().SetSelectedGameObject(selectSCH, null);
                    homeBG.SetActive(true);
                    
                    Globals.Instance.currMode = "Home";
                    
                    // The select_spacecraft menu is closed and main_menu becomes MenuManager's
                    // current menu and is opened, which brings the home UI back.
                    Menu selectModelMainMenu = GameObject.Find("select_spacecraft").GetComponent<Menu>();
                    selectModelMainMenu.IsOpen = false;
                    Menu homeMainMenu = GameObject.Find("main_menu").GetComponent<Menu>();
                    MenuManager.Instance.CurrentMenu = homeMainMenu;
                    homeMainMenu.IsOpen = true;
               }        
          }
     }



    
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so timeOffset counts seconds
    /// at physics rate.
    /// </summary>
    void FixedUpdate()
    {
          if (scenePanelTimer)
          {
               timeOffset += Time.deltaTime;
               // The float is truncated, so timer reads 6 from 6.0 up to just under 7 seconds.
               // With a 0.02 step that first happens after 300 steps.
               timer = (int)timeOffset;

               // After six seconds the text of whichever footer menu is open fades and the panel
               // resize begins. Clearing scenePanelTimer makes this happen once.
               if (timer == 6)
               {
                    scenePanelTimer = false;

                    if (inSceneMenu)
                    {
                         StartCoroutine(fadeSceneMenuTxt(footerPanel));
                    }
                    else if (inAnimMenu)
                    {
                         StartCoroutine(fadeAnimationMenuTxt(footerPanel));
                    }
                    else if (inScaleMenu)
                    {
                         StartCoroutine(fadeScaleMenuTxt(footerPanel));
                    }

                    // Setting this hands control to the resize block below, which may start in the
                    // same step.
                    resizeFooterMenu = true;
               }
          }

          if (resizeFooterMenu)
          {
               // timeOffset is zeroed on every resize step, so a later restart of scenePanelTimer
               // counts from 0.
               timeOffset = 0f; 
 
               float panelDefaultHeight;

               // FRAK JUMPING MENU MOBILE ISSUE :: ASPECT RATIO -- 16 x 9 -- 4 x 3 -- 3 x 2(eg Droid / Nexus 6)
               if (Screen.width < 1024)
               {
                    float screenHeight = Screen.height;
                    // On narrow screens the target height is about 6.4 percent of the screen
                    // height; for example, 1920 * 0.095 * 0.67 is about 122. Wider screens use a
                    // fixed 140.
                    panelDefaultHeight = screenHeight * 0.095f * 0.67f; 
               }
               else
               {
                    panelDefaultHeight = 140;
               }

               footerMenuResizeTimeLerped += Time.deltaTime;

               // The start value is the current height and is updated every step, so the panel
               // eases toward the target faster than a linear lerp would. The fraction reaches 1
               // once footerMenuResizeTimeToLerp seconds have passed.
               float panelResize = Mathf.Lerp(panelDimensions[1], panelDefaultHeight, footerMenuResizeTimeLerped / footerMenuResizeTimeToLerp);
               int panelResizeInt = (int)panelResize;
               // The height is truncated to whole pixels, which is why completion is judged within
               // 3 pixels instead of by exact equality.
               panelDimensions = new Vector2(panelDimensions[0], panelResizeInt);
               manualAlertPanel.transform.position = new Vector2(manualAlertPanel.transform.position.x, panelResizeInt);

               // In manual mode the chevron sits 75 pixels above the panel edge to make room for
               // the manual alert panel moved above.
               if (Globals.Instance.isManualMode)
                    chevron.transform.position = new Vector2(chevron.transform.position.x, panelResizeInt+75);
               else
                    chevron.transform.position = new Vector2(chevron.transform.position.x, panelResizeInt);

               footerPanel.GetComponent<RectTransform>().sizeDelta = panelDimensions;

               // IF LERP HAS REACHED APPROXIMATELY ITS TARGET, STOP LERPING 
               if (Mathf.Abs(panelResizeInt - panelDefaultHeight) < 3)
               {
                    // The elapsed time is reset so the next resize lerps over its full duration
                    // again.
                    footerMenuResizeTimeLerped = 0f;
                    resizeFooterMenu = false;
               }
          }
    }
    
    /// <summary>
    /// Unity calls Start before this object's first Update and FixedUpdate, and both rely on the
    /// references cached here: targets, lights and panels.
    /// </summary>
    void Start()
    {
          // The app starts in Home mode with stage 1 selected, so the manual-mode button is dimmed
          // in scene mode until a stage resets it to 0.
          Globals.Instance.currMode = "Home";

          Globals.Instance.currRocketStage = 1;
          
          // The AR camera's starting pose is stored before anything moves the camera, so it can be
          // restored later.
          ARCamInitPositiion = mainCamera.transform.position;
          ARCamInitRotation = mainCamera.transform.rotation;
          disableARvideo();
          
          defaultTarget = GameObject.Find("s3d_defaultTarget");
          mavenTarget = GameObject.Find("s3d_mavenTarget");
          odysseyTarget = GameObject.Find("s3d_odysseyTarget");
          mroTarget = GameObject.Find("s3d_mroTarget");
          descentTarget = GameObject.Find("s3d_descentTarget");
          roverTarget = GameObject.Find("s3d_roverTarget");
          
          // Tracking and manual model control are both disabled on the default target from the
          // start.
          defaultTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
          defaultTarget.GetComponent<manualModelCtrl>().enabled = false;
          
          objTXT = GameObject.Find("getTXT");       // NEED TO FIND A UI TEXT ELEMENT("getTXT") THAT GETS UPDATED CONSTANTLY (PER FRAME)
          
          // The pan recognizer is registered with zIndex 0 and the pinch recognizer with zIndex 1.
          TKPanRecognizer panGesture = new TKPanRecognizer(0.5f);
          panGesture.zIndex = 0;
          
          // On first run all stored asset bundles are deleted before the manifest request at the
          // end of Start.
          if(isFirstRun())
          {
               deleteAllAssetBundles();
          }
          
          // PANNING GESTURE RECOGNIZER  --  CAMERA / MODEL PANNING
          panGesture.gestureRecognizedEvent += (recognizer) => 
          {
               // Panning does nothing while a popover is shown or outside manual mode.
               if(isPopover)
               {
                    return;
               }
               if(!Globals.Instance.isManualMode)
               {
                    return;
               }

               // Gesture deltas are scaled by 0.25, so a 40-unit drag moves by 10 units or turns
               // by 10 degrees.
               float panRateSmooth = 0.25f;
               
               int numOfFingers = recognizer.numberOfFingers();
               
               if(numOfFingers == 1)
               {
                    // Holding Z turns a one-finger drag into a pan, the same as two fingers, which
                    // allows panning where only one pointer exists.
                    if(Input.GetKey(KeyCode.Z))
                    {
                         if(Globals.Instance.modelType == "Launch")
                         {
                              mainCamera.transform.Translate(new Vector3(recognizer.deltaTranslation.x*-1*panRateSmooth, 0, 0));
                              mainCamera.transform.Translate(new Vector3(0, recognizer.deltaTranslation.y*-1*panRateSmooth, 0));
                         }
                         else
                         {
                              // Non-launch models are moved in world space along the camera's
                              // right and up vectors, so the model follows the drag on screen
                              // whatever the camera's orientation.
                              manualMode_R.transform.Find(Globals.Instance.currModel).transform.Translate(mainCamera.transform.right * recognizer.deltaTranslation.x*panRateSmooth, Space.World);
                              manualMode_R.transform.Find(Globals.Instance.currModel).transform.Translate(mainCamera.transform.up * recognizer.deltaTranslation.y*panRateSmooth, Space.World);                                   
                         }
                    }
                    else
                    {
                         if(Globals.Instance.modelType == "Launch")
                         {
                              // Launch models keep the model fixed and orbit the camera around
                              // manualMode_R using the camera's own up and right axes.
                              mainCamera.transform.RotateAround(manualMode_R.transform.position, mainCamera.transform.up, recognizer.deltaTranslation.x*panRateSmooth);
                              mainCamera.transform.RotateAround(manualMode_R.transform.position, mainCamera.transform.right, recognizer.deltaTranslation.y*-1*panRateSmooth);
                         }
                         else
                         {
                              // Other models orbit themselves around manualMode_R on the world Y
                              // and X axes. The horizontal sign is inverted relative to the camera
                              // case so the drag direction feels the same.
                              manualMode_R.transform.Find(Globals.Instance.currModel).transform.RotateAround(manualMode_R.transform.position, new Vector3(0, 1, 0), -1 *  recognizer.deltaTranslation.x*panRateSmooth);
                              manualMode_R.transform.Find(Globals.Instance.currModel).transform.RotateAround(manualMode_R.transform.position, new Vector3(1, 0, 0), recognizer.deltaTranslation.y*panRateSmooth);
                         }
                    }
               }
               else if(numOfFingers == 2)
               {
                    // Two fingers always pan: the camera moves opposite to the drag for launch
                    // models, and the model moves with it otherwise.
                    if(Globals.Instance.modelType == "Launch")
                    {
                         mainCamera.transform.Translate(new Vector3(recognizer.deltaTranslation.x*-1*panRateSmooth, 0, 0));
                         mainCamera.transform.Translate(new Vector3(0, recognizer.deltaTranslation.y*-1*panRateSmooth, 0));
                    }
                    else
                    {
                         manualMode_R.transform.Find(Globals.Instance.currModel).transform.Translate(mainCamera.transform.right * recognizer.deltaTranslation.x*panRateSmooth, Space.World);
                         manualMode_R.transform.Find(Globals.Instance.currModel).transform.Translate(mainCamera.transform.up * recognizer.deltaTranslation.y*panRateSmooth, Space.World);
                    }
               }
          };
          
          TouchKit.addGestureRecognizer(panGesture);
          
          TKPinchRecognizer pinchGesture = new TKPinchRecognizer();
          pinchGesture.zIndex = 1;
          
          // PINCH / ZOOM GESTURE RECOGNIZER  --  CAMERA ZOOM
          pinchGesture.gestureRecognizedEvent += (recognizer) =>
          { 
               // Each pinch step moves the child "Camera" along its local z by deltaScale*200. For
               // example, a deltaScale of 0.05 moves it 10 units.
               float rate = 200f;
               Debug.Log("@@@@@@@@@  Zoom  --  zoomClampSize: "+zoomClampSize+"  --  mainCamera.transform.Find(\"Camera\").localPosition: "+mainCamera.transform.Find("Camera").localPosition.z+"  --  rate: "+rate);
               if(isPopover)
                    return;
               
               Debug.Log("%%%%%%  ZOOOOOM  -- recognizer.deltaScale: "+recognizer.deltaScale);
               // Mathf.Clamp treats zoomClampSize as the lower bound and -zoomClampSize as the
               // upper one, so this is a real range only when zoomClampSize is 0 or less; for
               // example, -50 allows -50 to 50.
               mainCamera.transform.Find("Camera").localPosition = new Vector3(mainCamera.transform.Find("Camera").localPosition.x,mainCamera.transform.Find("Camera").localPosition.y,Mathf.Clamp(mainCamera.transform.Find("Camera").localPosition.z + (recognizer.deltaScale * rate), zoomClampSize, -zoomClampSize) );
          };
          
          TouchKit.addGestureRecognizer(pinchGesture);
          
          /////////////////////////////////////////////
          /////////////////////////////////////////////
          animPanelLaunchBtn = GameObject.Find("btn_animationMenu");
          animPanel = GameObject.Find("animation_menu");
          scalePanel = GameObject.Find("scale_menu");
          
          // All lights are looked up by exact name, so renaming any of these scene objects breaks
          // Start at this point.
          mainLight = GameObject.Find("MainLight").GetComponent<Light>();
          manualLight = GameObject.Find("ManualLight").GetComponent<Light>();
          
          mainFillLight_1 = GameObject.Find("DirectLight_Fill_1").GetComponent<Light>();
          mainFillLight_2 = GameObject.Find("DirectLight_Fill_2").GetComponent<Light>();
          mainFillLight_3 = GameObject.Find("DirectLight_Fill_3").GetComponent<Light>();
          
          AR_topLight_1 = GameObject.Find("AR_topLight_1").GetComponent<Light>();
          AR_topLight_2 = GameObject.Find("AR_topLight_2").GetComponent<Light>();
          AR_topLight_3 = GameObject.Find("AR_topLight_3").GetComponent<Light>();
          AR_topLight_4 = GameObject.Find("AR_topLight_4").GetComponent<Light>();
          
          AR_bottomLight_1 = GameObject.Find("AR_bottomLight_1").GetComponent<Light>();
          AR_bottomLight_2 = GameObject.Find("AR_bottomLight_2").GetComponent<Light>();
          AR_bottomLight_3 = GameObject.Find("AR_bottomLight_3").GetComponent<Light>();
          AR_bottomLight_4 = GameObject.Find("AR_bottomLight_4").GetComponent<Light>();
          AR_bottomLight_5 = GameObject.Find("AR_bottomLight_5").GetComponent<Light>();
          lightSet_Top = GameObject.Find("Lights_pointDown");
          lightSet_Bottom = GameObject.Find("Lights_pointUp");
          
          // The three fill lights start switched off.
          mainFillLight_1.intensity = 0;
          mainFillLight_2.intensity = 0;
          mainFillLight_3.intensity = 0;
          
          /////////////////////////////////////////////
          listRoot = GameObject.Find("spacecraft_list");
          // The list header is found as the child "Header" of select_panel, not by a global search
          // for its own name.
          listHeader = GameObject.Find("select_panel").transform.FindChild("Header").gameObject;
          listWrapper = GameObject.Find("list_mask");
          
          /////////////////////////////////////////////
          manualMode_R.transform.rotation = Quaternion.identity;
          
          /////////////////////////////////////////////
          //Get Remote Manifest Object
          //COROUTINE    
          string remoteManifestURL = "https://manifest-server.example/server/SC3D/S3D_Manifest.json" + ManifestVersionNumber; // PRODUCTION SERVER
          // The manifest is fetched in a coroutine, so Start returns before the download finishes.
          // The URL ends with ManifestVersionNumber appended.
          StartCoroutine( getRemoteManifest(remoteManifestURL) );
     }
}
