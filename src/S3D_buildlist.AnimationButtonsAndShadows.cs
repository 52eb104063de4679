/*
 * Manages the animation panel's buttons and the timed visual effects that go with model
 * animations, as one part of the S3D_buildlist MonoBehaviour. enableRocketAnimButtons steps a
 * shared stage counter (currentAnimationStage, bounded by numAnimationStages) and lights or dims
 * Previous, Next, Reset and Close to match. The delay coroutines set isAnimationPlaying and
 * disable every button in animPanelBtnList while a clip runs, then hand back to
 * enableAnimationButtons. Other coroutines fade shadow materials and menu label colors by
 * animating alpha once per frame, and two WWW coroutines poll a download and a network check.
 * Button lookups assume a fixed hierarchy: each button has wrapper/img_wrapper/Image, except
 * Reset, whose label is wrapper/img_wrapper/Text.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;
using UnityEngine.EventSystems;
using EasyJSON;
using System;

public partial class S3D_buildlist : MonoBehaviour {

    //Buttons from animation menu: Previous Stage, Next Stage, Reset, Close.
    //Certain animation menu buttons must be disabled/enabled depending on the 
    //progress of the animation for Launch Vehicle and Sky Crane purely because they 
    //have staged animations (MER, except for Bridle, is not staged because we know 
    //exactly when the animation ends and know there will not be subsequent frames
    //for later animation and so we don't have to worry about stepping).
    public void enableRocketAnimButtons(bool next, Transform root)
	{
        Debug.Log("OOOOOOOO- enableRocketAnimButtons" + next);
		// Active labels are opaque white and inactive ones are the same white at half alpha.
		// buttonActive is an opaque blue that the staged branch uses only for the close button.
		Color textActive = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Color textInActive = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        Color buttonActive = new Color(26.0f/255.0f, 117.0f/255.0f, 232.0f/255.0f, 1.0f);

        // Dims the Reset label first. In the staged branch the loop below recolors Reset from the
        // stage again, so the dim only persists in the PPOD branch.
        hideResetButton();

        // PPOD has just two states, and its buttons are addressed by child index, so the order of
        // root's children matters. Next sets stage 1, enables child 0 and disables child 1;
        // anything else sets stage 0 and does the reverse. numAnimationStages is neither read nor
        // clamped here.
        if (Globals.Instance.currModel == "PPOD_Model") {
            Debug.Log("enableRocketAnimButtons --- PPOD. --next:" + next);
            if (next) {
                currentAnimationStage = 1;
                ((Button)root.GetChild(0).gameObject.transform.GetComponent("Button")).interactable = true;
                ((Image)root.GetChild(0).gameObject.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textActive;
                
                ((Button)root.GetChild(1).gameObject.transform.GetComponent("Button")).interactable = false;
                ((Image)root.GetChild(1).gameObject.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textInActive;
                
            } else {
                currentAnimationStage = 0;
                ((Button)root.GetChild(0).gameObject.transform.GetComponent("Button")).interactable = false;
                ((Image)root.GetChild(0).gameObject.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textInActive;
                
                ((Button)root.GetChild(1).gameObject.transform.GetComponent("Button")).interactable = true;
                ((Image)root.GetChild(1).gameObject.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textActive;
            }
            
            ((Button)root.Find("btn_close").GetComponent("Button")).interactable = true;
            ((Image)root.Find("btn_close").GetComponent("Image")).color = textActive;
            
            Debug.Log("After enableAnimationButtons (PPOD): currentAnimationStage: " + currentAnimationStage + "/" + numAnimationStages);
            
        } else {

            Debug.Log("########  -- next = " + next + "  -- currentAnimationStage: " + currentAnimationStage);
            if (next) {
                // Staged models step the counter by one in the requested direction before it is
                // range-checked below.
                currentAnimationStage = currentAnimationStage + 1;
            } else if (!next) {
                    currentAnimationStage = currentAnimationStage - 1;
            }

            
            // A pending Reset click overrides the step just taken and forces stage 0. The flag is
            // cleared here, so it only takes effect on one call.
            if (animationResetButtonClicked) {
                animationResetButtonClicked = false;
                currentAnimationStage = 0;
            }
            
            // The clamps keep the stage in 0..numAnimationStages. For example, with
            // numAnimationStages 3, Next at stage 3 gives 4, which becomes 3, and Previous at
            // stage 0 gives -1, which becomes 0.
            if (currentAnimationStage < 0) {
                currentAnimationStage = 0;
                Debug.Log("currentAnimationStage = " + currentAnimationStage + "/" + numAnimationStages);
            }
            if (currentAnimationStage > numAnimationStages) {
                currentAnimationStage = numAnimationStages;
                Debug.Log("currentAnimationStage = " + currentAnimationStage + "/" + numAnimationStages);
            }
            
			int totalChildCount = root.childCount;

			// Every child is made interactable first, and then only the four named buttons are
			// adjusted. Any other child stays interactable and keeps its current color.
			for (int i = 0; i < totalChildCount; i++) {
				GameObject b = root.GetChild (i).gameObject;
				((Button)b.GetComponent ("Button")).interactable = true;
                
                //Disable previous or next stage buttons depending on the current stage of animation.
                //If the animation is at the beginning, the previous stage button is disabled.
				if (b.name.Equals("btn_Previous Stage")) {
					// Previous and Reset are usable only above stage 0, and Next only below
					// numAnimationStages. With 2 stages, stage 0 lights only Next, stage 1 lights
					// all three, and stage 2 dims Next.
					if (currentAnimationStage > 0) {
						((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textActive;
						((Button)b.GetComponent ("Button")).interactable = true;
					} else {
						((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textInActive;
						((Button)b.GetComponent ("Button")).interactable = false;
					}
				}
				
                else if(b.name.Equals("btn_Next Stage")){
					if (currentAnimationStage < numAnimationStages) {
						((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textActive;
						((Button)b.GetComponent ("Button")).interactable = true;
					} else {
						((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = textInActive;
						((Button)b.GetComponent ("Button")).interactable = false;
					}
				}
                
                else if(b.name.Equals("btn_Reset")){
                    // Reset's label is a Text, not an Image, so the lookup path ends in "Text".
                    if (currentAnimationStage > 0) {
                        ((Text)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Text").GetComponent("Text")).color = textActive;
                        ((Button)b.GetComponent("Button")).interactable = true;
                    } else {
                        ((Text)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Text").GetComponent("Text")).color = textInActive;
                        ((Button)b.GetComponent("Button")).interactable = false;
                    }
                }

				else if (b.name.Equals("btn_close")){
					((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = buttonActive;
					((Button)b.GetComponent ("Button")).interactable = true;

				}

			}
            // Publishes the clamped stage through the Globals singleton so that code outside this
            // method can read it.
            Globals.Instance.currRocketStage = currentAnimationStage;

            Debug.Log("######### --  rocket_anim1_available: " + rocket_anim1_available + "  --  rocket_anim1_out: " + rocket_anim1_out);
            Debug.Log("######### --  rocket_anim2_available: " + rocket_anim2_available + "  --  rocket_anim2_out: " + rocket_anim2_out);
            Debug.Log("######### --  rocket_anim3_available: " + rocket_anim3_available + "  --  rocket_anim3_out: " + rocket_anim3_out);
            Debug.Log("######### --  rocket_anim4_available: " + rocket_anim4_available + "  --  rocket_anim4_out: " + rocket_anim4_out);
            Debug.Log("######### --  rocket_anim5_available: " + rocket_anim5_available + "  --  rocket_anim5_out: " + rocket_anim5_out);
            Debug.Log("After enableAnimationButtons: currentAnimationStage: " + currentAnimationStage + "/" + numAnimationStages + "  --  currRocketStage: " + Globals.Instance.currRocketStage);
        }
	}

    /// <summary>
    /// Crossfades two shadow meshes under _root/body: shadow_open and shadow_closed. Unstowing
    /// waits the full animDuration and then fades open in and closed out; stowing does the reverse.
    /// </summary>
    public IEnumerator MERShadowCtrl(GameObject currGO, float animDuration, bool isStowing) {

        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~ aaaa currGO: " + currGO.name + "  -- isStowing: " + isStowing);
        //Shadows are handled slightly differently depending on if we're unstowing or stowing.

        //Reference Materials for shadow transition control
        Material MERBodyShadowOpen = currGO.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("shadow_open").GetComponent<MeshRenderer>().materials[0];
        
        // Renderer.materials returns this renderer's own material instances, so the alpha changes
        // below affect only these shadow meshes.
        Material MERBodyShadowClosed = currGO.transform.FindChild("_root").transform.FindChild("body").transform.FindChild("shadow_closed").GetComponent<MeshRenderer>().materials[0];

        //Responsible for starting changes to the MER module's shadow.
        if (!isStowing) {
            // Alpha moves by deltaTime/3*2, which is 2/3 per second, so 0 reaches 0.75 in about
            // 1.125 s, or about 0.011 per frame at 60 fps.
            float loadVal = 0.00f;
            float unloadVal = 0.75f;
            float loadDuration = 3.00f;
            
            // The fade starts only once the unstow clip's duration has passed, so the shadow
            // changes after the motion ends.
            yield return new WaitForSeconds(animDuration); 
            
            while (loadVal < 0.75f) {
                loadVal += Time.deltaTime / loadDuration * 2;
                unloadVal -= Time.deltaTime / loadDuration * 2;
                Color MERShadowFadeInCtrl = new Color(1f, 1f, 1f, loadVal);
                Color MERShadowFadeOutCtrl = new Color(1f, 1f, 1f, unloadVal);
                
                // Both alphas move by the same step in opposite directions, so their sum stays
                // 0.75 throughout the crossfade.
                MERBodyShadowOpen.color = MERShadowFadeInCtrl;
                MERBodyShadowClosed.color = MERShadowFadeOutCtrl;
                if (loadVal >= loadDuration) { // stop management
                    loadVal = loadDuration;
                    unloadVal = 0.00f;
                }
                yield return null;
            }
        } else {
            float loadVal = 0.00f;
            float unloadVal = 0.75f;
            float loadDuration = 3.00f;

            // Stowing starts the fade at 80% of the clip's duration, so the shadow swap overlaps
            // the last part of the motion.
            yield return new WaitForSeconds(animDuration * 0.8f);

            // The roles are swapped here: shadow_open takes the falling unloadVal and
            // shadow_closed the rising loadVal. The loop ends once unloadVal drops to 0.01, after
            // about 1.11 s.
            while (unloadVal > 0.01f) {
                loadVal += Time.deltaTime / loadDuration * 2;
                unloadVal -= Time.deltaTime / loadDuration * 2;
                Color MERShadowFadeInCtrl = new Color(1f, 1f, 1f, unloadVal);
                Color MERShadowFadeOutCtrl = new Color(1f, 1f, 1f, loadVal);
                MERBodyShadowOpen.color = MERShadowFadeInCtrl;
                MERBodyShadowClosed.color = MERShadowFadeOutCtrl;
                if (loadVal <= 0.01f) { // stop management
                    loadVal = 0.75f;
                    unloadVal = 0.00f;
                }
                yield return null;
            }
        }
    }

    //Function to control Rover arm shadow asset.
    public IEnumerator RoverShadowCtrl(GameObject currGO, Animation animat) {
        // The arm shadow is found at the fixed path stuff/arm_01/shadow_arm under currGO.
        Material RoverArmShadow = currGO.transform.FindChild("stuff").transform.FindChild("arm_01").transform.FindChild("shadow_arm").GetComponent<MeshRenderer>().materials[0];

        Debug.Log("RoverShadowCtrl -- isRover_ArmOut: " + isRover_ArmOut);
        // isRover_ArmOut is flipped before the fade starts, so each call runs the opposite
        // direction of the previous one.
        if (!isRover_ArmOut) {
            isRover_ArmOut = true;
            // Extending plays the "arm" clip forward from time 0 at normal speed, while the shadow
            // fades in at the same time rather than afterwards.
            animat["arm"].time = 0.0f;
            animat["arm"].speed = 1.0f;
            animat.Play("arm");
            float loadVal = 0.00f;
            float loadDuration = 3.00f;
            // The shadow alpha climbs 0 to 0.75 at 2/3 per second, taking about 1.125 s.
            while (loadVal < 0.75f) {
                loadVal += Time.deltaTime / loadDuration * 2;
                Color RoverShadowFadeCtrl = new Color(1f, 1f, 1f, loadVal);
                RoverArmShadow.color = RoverShadowFadeCtrl;
                if (loadVal >= loadDuration) { // stop management
                    loadVal = loadDuration;
                }
                yield return null;
            }
        } else {
            isRover_ArmOut = false;
            // Retracting starts the clip at its last frame with speed -1, so it plays backward to
            // the start.
            animat["arm"].time = animat["arm"].length;
            animat["arm"].speed = -1.0f;
            animat.Play("arm");
            float loadVal = 0.75f;
            float loadDuration = 3.00f;
            // The shadow fades from 0.75 toward 0.01 at the same rate as it faded in.
            while (loadVal > 0.01f) {
                loadVal -= Time.deltaTime / loadDuration * 2;
                Color RoverShadowFadeCtrl = new Color(1f, 1f, 1f, loadVal);
                RoverArmShadow.color = RoverShadowFadeCtrl;
                if (loadVal <= 0.01f) { // stop management
                    loadVal = 0.00f;
                }
                yield return null;
            }
        }

    }

    //Function to control Rocket shadow asset.
    public IEnumerator RocketShadowCtrl(GameObject currGO) {
        // The rocket's shadow is the material of its direct child "ShadowBlob".
        // rocketShadowVisible toggles on each call, like the rover arm flag.
        Material RocketShadow = currGO.transform.FindChild("ShadowBlob").GetComponent<MeshRenderer>().materials[0];
        if (!rocketShadowVisible) {
            rocketShadowVisible = true;
            float loadVal = 0.00f;
            // Showing moves at deltaTime/0.5*2, which is 4 per second, so alpha 0 reaches 0.5 in
            // about 0.125 s.
            float loadDuration = 0.50f;
            while (loadVal < 0.5f) {
                loadVal += Time.deltaTime / loadDuration * 2;
                Color RocketShadowFadeCtrl = new Color(1f, 1f, 1f, loadVal);
                RocketShadow.color = RocketShadowFadeCtrl;
                if (loadVal >= loadDuration) { // stop management
                    loadVal = loadDuration;
                }
                yield return null;
            }
        } else {
            rocketShadowVisible = false;
            float loadVal = 0.5f;
            // Hiding uses a duration of 1, which is 2 per second, so 0.5 falls to 0.01 in about
            // 0.245 s, slower than the fade-in.
            float loadDuration = 1.00f;
            while (loadVal > 0.01f) {
                loadVal -= Time.deltaTime / loadDuration * 2;
                Color RocketShadowFadeCtrl = new Color(1f, 1f, 1f, loadVal);
                RocketShadow.color = RocketShadowFadeCtrl;
                if (loadVal <= 0.01f) { // stop management
                    loadVal = 0.00f;
                }
                yield return null;
            }
        }
    }
    
    //Function to fade out text from the scene menu buttons after animation has stopped and the menu has closed
    public IEnumerator fadeSceneMenuTxt(GameObject currGO) {
        // The five labels are found by fixed button names under currGO, each through wrapper/Text.
        // A missing child makes the chain throw before any fading starts.
        Text animLabel = currGO.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text scaleLabel = currGO.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text flipLabel = currGO.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text photoLabel = currGO.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text manualLabel = currGO.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        float loadVal = 0.75f;
        float loadDuration = 1.00f;

        //Fade out button label text.
        while (loadVal > 0.01f) {
            // Alpha falls at 4 per second, so 0.75 reaches 0.01 in about 0.185 s, roughly 11
            // frames at 60 fps.
            loadVal -= Time.deltaTime / loadDuration * 4;
            Color txtFadeCtrl = new Color(1f, 1f, 1f, loadVal);
            animLabel.color = txtFadeCtrl;
            scaleLabel.color = txtFadeCtrl;
            flipLabel.color = txtFadeCtrl;
            photoLabel.color = txtFadeCtrl;
            manualLabel.color = txtFadeCtrl;
            if (loadVal <= 0.01f) { // stop management
                loadVal = 0.00f;
                txtFadeCtrl = new Color(1f, 1f, 1f, 0f); // Force text invisibility after menu has closed, unknowingly simultaneous rendering occurring to make menu text overlay visible.
                animLabel.color = txtFadeCtrl;
                scaleLabel.color = txtFadeCtrl;
                flipLabel.color = txtFadeCtrl;
                photoLabel.color = txtFadeCtrl;
                manualLabel.color = txtFadeCtrl;
            }
            yield return null;
        }
    }

    //Function to fade out text from the animation menu buttons after animation has stopped and the menu has closed
    public IEnumerator fadeAnimationMenuTxt(GameObject currGO) {
        // The child count is read once at the start, and every child of currGO is expected to have
        // wrapper/Text, without img_wrapper.
        int numAnimationButtons = currGO.transform.childCount;
        float loadVal = 0.75f;
        float loadDuration = 1.00f;

        //Fade out button label text.
        while (loadVal > 0.01f)
        {
            // Uses the same 4-per-second fade as the scene menu, applied here to every child's
            // label on each frame.
            loadVal -= Time.deltaTime / loadDuration * 4;
            Color txtFadeCtrl = new Color(1f, 1f, 1f, loadVal);
            for (int i = 0; i < numAnimationButtons; i++)
            {
                GameObject a = currGO.transform.GetChild(i).gameObject;
                ((Text)a.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent("Text")).color = txtFadeCtrl;
            }
            
            if (loadVal <= 0.01f) { // stop management
                loadVal = 0.00f;
                txtFadeCtrl = new Color(1f, 1f, 1f, 0f); // Force text invisibility after menu has closed, unknowingly simultaneous rendering occurring to make menu text overlay visible.
                for (int i = 0; i < numAnimationButtons; i++)
                {
                    GameObject a = currGO.transform.GetChild(i).gameObject;
                    ((Text)a.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent("Text")).color = txtFadeCtrl;
                }
            }
            yield return null;
        }
    }
    
    //Function to fade out text from the scale menu buttons after animation has stopped and the menu has closed
    public IEnumerator fadeScaleMenuTxt(GameObject currGO)
    {
        // The scale menu fades only these three labels, which are looked up once before the loop.
        Text scaleUp = currGO.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text scaleDown = currGO.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
        Text closeBtn = currGO.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();

        float loadVal = 0.75f;
        float loadDuration = 1.00f;

        //Fade out button label text.
        while (loadVal > 0.01f)
        {
            // Alpha falls at 4 per second from 0.75, as in the other menu label fades.
            loadVal -= Time.deltaTime / loadDuration * 4;
            Color txtFadeCtrl = new Color(1f, 1f, 1f, loadVal);
            scaleUp.color = txtFadeCtrl;
            scaleDown.color = txtFadeCtrl;
            closeBtn.color = txtFadeCtrl;
            if (loadVal <= 0.01f)
            { // stop management
                loadVal = 0.00f;
                txtFadeCtrl = new Color(1f, 1f, 1f, 0f); // Force text invisibility after menu has closed, unknowingly simultaneous rendering occurring to make menu text overlay visible.
                scaleUp.color = txtFadeCtrl;
                scaleDown.color = txtFadeCtrl;
                closeBtn.color = txtFadeCtrl;
            }
            yield return null;
        }
    }
    
    //Time control for Rocket and Sky Crane Animation. Delay length can be adjusted in the AnimationControlJson.json file for each individual rocket and animation stage.
    public IEnumerator animationDelay(float delayTime) {
        // Marks an animation as playing and disables the panel for delayTime seconds. This
        // overload neither clears isAnimationPlaying nor re-enables the buttons after the wait.
        isAnimationPlaying = true;
        disableAnimationButtons(animPanelBtnList);
        yield return new WaitForSeconds(delayTime);
    }


    //Time control for Mars Exploration Rover build list animations. Used for determining animation end to drive other animations such as MER_Shadow animate in Animation()
    public IEnumerator merAnimationDelay(AnimationState animatState, Animation animat, float delayTime, TraditionalAnimationObj ainmObj) {
        // After the wait, buttons are re-enabled, and the "stowdep" clip is played at time 12 with
        // speed 0, which holds the model at that pose instead of letting the clip run.
        isAnimationPlaying = true;
		disableAnimationButtons (animPanelBtnList);
		yield return new WaitForSeconds (delayTime);
		enableAnimationButtons (animPanelBtnList);
        Debug.Log("**************************  ---1");
        animat["stowdep"].time = 12f;
        animat["stowdep"].speed = 0f;
		animat.Play ("stowdep");
        isAnimationPlaying = false;
        Debug.Log("**************************  ---2");
        // Yielding a plain value in a coroutine only waits one more frame before the coroutine
        // ends.
        yield return false;
    }

    //Delays the animation, then sets the animation buttons depending on the animation's dependency.
    public IEnumerator animationDelay(float delayTime, TraditionalAnimationObj animObj) {
        // While waiting, isAnimationPlaying stays true and all panel buttons are disabled.
        isAnimationPlaying = true;
        disableAnimationButtons(animPanelBtnList);
        yield return new WaitForSeconds(delayTime);
        // A dependency on animObj re-enables the buttons. A missing animObj, or one without a
        // dependency on any model but DeltaIIHeavy_model, disables them.
        if (animObj != null) {
            if (animObj.dependency != null) {
                enableAnimationButtons(animPanelBtnList);
            } else if (Globals.Instance.currModel != "DeltaIIHeavy_model") {
                disableAnimationButtons(animPanelBtnList);
            }
        } else {
            disableAnimationButtons(animPanelBtnList);
        }
        // Whatever branch ran above, the method ends by clearing the flag and calling
        // enableAnimationButtons. That call decides the final state, and for Launch models it only
        // makes btn_close interactable.
        isAnimationPlaying = false;
        enableAnimationButtons(animPanelBtnList);
    }

    //Changes to what buttons are availible depending on what we're animating.
    private void disableAnimationButtons(Transform root) {
        Debug.Log("XOXOXOXOXOX  disableAnimationButtons");
        // The PPOD check only logs; the loop below treats PPOD like every other model.
        if (Globals.Instance.currModel == "PPOD_model")
        {
            Debug.Log("disableAnimationButtons: PPOD_Model");
        }

		int totalChildCount = root.childCount;
		
		
		
		for (int i = 0; i < totalChildCount; i++) {
			GameObject b = root.GetChild(i).gameObject;
			// Every child becomes non-interactable and half transparent, close included. Reset
			// dims its Text label and the rest dim their Image.
			Color textInActive = new Color (1.0f, 1.0f, 1.0f, 0.5f);
			((Button)b.GetComponent("Button")).interactable = false;

				if( b.name.Equals("btn_Reset")) {
					((Text)b.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.Find ("Text").GetComponent ("Text")).color = textInActive;
				} else {
					((Image)b.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.Find ("Image").GetComponent ("Image")).color = textInActive;
				}

		}
		
	}
    
    private void enableAnimationButtons(Transform root) {
		
		// MER re-enables everything only once isUnstowed is set. Before that it hides its message
		// and leaves just Unstow and Close usable. Other non-Launch models get every child
		// enabled. In every case btn_close is made interactable at the end without changing its
		// color.
		if (Globals.Instance.currModel == "MER_model") {
            if (isUnstowed) {
                int totalChildCount = root.childCount;
                
				for (int i = 0; i < totalChildCount; i++) {
					GameObject b = root.GetChild(i).gameObject;
						((Button)b.GetComponent("Button")).interactable = true;
						Color btnActive = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						((Image)b.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.Find ("Image").GetComponent ("Image")).color = btnActive;
				}
            } else {
                merMessageDisplay(false);
                disableMERButtons();
            }

		} else if (Globals.Instance.modelType != "Launch") {
			// Launch models skip this loop, leaving their Previous and Next buttons to
			// enableRocketAnimButtons.
			int totalChildCount = root.childCount;
			
			
			
			for (int i = 0; i < totalChildCount; i++) {
				GameObject b = root.GetChild(i).gameObject;
				Color btnActive = new Color (1.0f,1.0f,1.0f,1.0f);
				((Button)b.GetComponent("Button")).interactable = true;
				((Image)b.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.Find ("Image").GetComponent ("Image")).color = btnActive;
			}
		}

		((Button)root.Find("btn_close").GetComponent("Button")).interactable = true;

	}

	/// <summary>
	/// Lights the Reset button's label once the clip that is starting has played out. Whether
	/// Reset is usable is the stage code's: disableAnimationButtons and enableRocketAnimButtons.
	/// </summary>
	public IEnumerator displayResetButton() {
		// Waiting one frame first lets a clip started in the same frame report isPlaying before
		// the loop checks it.
		yield return null;
		// Polls each frame until the clip stops or the animat field is null, then lights the Reset
		// label.
		while (animat != null && animat.isPlaying) {
			yield return null;
		}
		setResetButton(true);
	}

	public void hideResetButton() {
		setResetButton(false);
	}

	// The Reset button's label is a Text: lit or dimmed.
	void setResetButton(bool usable) {
		// Returns quietly if the panel is unset or has no btn_Reset child. Only the label color
		// changes, and interactable is left alone.
		Transform resetBtn = animPanelBtnList == null ? null : animPanelBtnList.Find("btn_Reset");
		if (resetBtn == null) {
			return;
		}
		((Text)resetBtn.FindChild("wrapper").FindChild("img_wrapper").Find("Text").GetComponent("Text")).color = usable ? activeColor : inactiveColor;
	}

    public void disableMERButtons()
    {
        MonoBehaviour.print("Going to configure MER buttons");
        // Disables the whole panel, then re-enables Unstow and Close. Unstow is located scene-wide
        // by GameObject.Find, not under animPanelBtnList.
        disableAnimationButtons(animPanelBtnList);

        //Set Unstow Button
        GameObject b = GameObject.Find("btn_Unstow");
        ((Button)b.GetComponent("Button")).interactable = true;
        Color btnActive = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        ((Image)b.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = btnActive;

        //Set Close Button
        GameObject c = animPanelBtnList.Find("btn_close").gameObject;
        ((Button)c.GetComponent("Button")).interactable = true;
        ((Image)c.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent("Image")).color = btnActive;
    }

    //Reference maintainence variable for MER arm and mast animation states.
    public void MERarmStatus() {
        // Each call flips the flag, so calls must pair one-to-one with the arm animation plays to
        // stay in step.
        isMER_ArmOut = !isMER_ArmOut;
    }
    public void MERmastStatus() {
        // Flips the mast flag on each call, the same way as the arm flag.
        isMER_MastOut = !isMER_MastOut;
    }
    
    //Reference maintainence variable for Mars Exploration Rover animation states.
    public void MERturnStatus() {
        // Flips the turned state on each call.
        isMER_ModelTurned = !isMER_ModelTurned;
    }

    public IEnumerator downloadModel(string modelName)
	{
        // The bundle address is the base URL plus the model name plus ".unity3d".
        string modelURI = assetBundleBaseUrl + modelName + ".unity3d";

        WWW modelDownload = new WWW(modelURI);

        // Polls every 0.1 s and stops early on the first error seen. The check after the loop
        // catches an error reported together with completion.
        while(!modelDownload.isDone) {
			if (modelDownload.error != null) {
				Debug.Log ("getLatestTexture: " + modelDownload.error);
				yield break;
			}

			yield return new WaitForSeconds (0.1f);
		}
		
		if (modelDownload.error != null) {
			print(modelDownload.url + ": " + modelDownload.error);
			yield break;
		}
	}

	public IEnumerator networkCheck() {

        // 100 polls of 0.1 s give a timeout of roughly 10 s.
        int htimer = 100;
        WWW networkCheckWWW = new WWW(networkCheckURL);
		while(!networkCheckWWW.isDone && htimer > 0)
		{
			if(networkCheckWWW.error != null) {
				Debug.Log("NetworkCheck failed:  " + networkCheckWWW.error);
				networkConnected = false;
				networkCheckWWW.Dispose();
				// The yielded false is visible through Current to a caller iterating the
				// enumerator itself. Under StartCoroutine it only waits a frame before the break.
				yield return false;
				yield break;
			} else {
                htimer--;
                yield return new WaitForSeconds(0.1f);
            }
        }

		if(networkCheckWWW.error != null)
		{
			Debug.Log("NetworkCheck failed:  " + networkCheckWWW.error);
			networkConnected = false;
			networkCheckWWW.Dispose();
			yield return false;
			yield break;
		}

        // htimer reaches 0 only when all 100 polls ran without completion or error.
        if(htimer == 0)
        {
            print("No Network Error, Timer timed out.");
            networkConnected = false;
            networkCheckWWW.Dispose();
            yield return false;
            yield break;
        }
        networkCheckWWW.Dispose();
        // networkConnected becomes true only when the enumerator is resumed after yielding true, a
        // frame later under StartCoroutine.
        yield return true;
		networkConnected = true;
	}
}
