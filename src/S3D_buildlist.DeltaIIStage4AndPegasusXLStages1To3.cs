/*
 * Fades parts of two rocket models in or out, one frame at a time, by stepping a material alpha by
 * Time.deltaTime / duration. When the fade ends, each coroutine hides or shows the parts and
 * updates the shared animation flags and Globals.Instance.currRocketStage. ReverseCustomAnim picks
 * the direction: forward fades to near zero, deactivates the part and adds its name to the
 * ignore-children list, while reverse reactivates it, removes the name and fades back to full
 * alpha. With resetRocketAnim set, the reverse paths chain backwards: DII_Stage4_FadeOut starts
 * DII_Stage3_FadeOut, PXL_Stage3_FadeOut starts PXL_Stage2_FadeOut, and that one starts
 * PXL_Stage1_FadeOut. Each hand-off first plays the matching clip backwards, and the flags left
 * set decide which branch the next coroutine takes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EasyJSON;

public partial class S3D_buildlist: MonoBehaviour {

	/// <summary>
	/// Fades the two fairings under stage_02. Each fairing renderer must carry at least two
	/// materials, since indices 0 and 1 are both read and tinted with the same grey of 0.8.
	/// </summary>
	public IEnumerator DII_Stage4_FadeOut(GameObject go, float duration)
    {
	    Debug.Log("====== DII_Stage4_FadeOut: ("+go.name+", "+duration+") ... ReverseCustomAnim: "+ReverseCustomAnim);
		GameObject fairingL = go.transform.FindChild("stage_02").FindChild("fairing_l").gameObject;
	    GameObject fairingR = go.transform.FindChild("stage_02").FindChild("fairing_r").gameObject;
		// Renderer.materials returns instances belonging to this renderer, so changing their color
		// affects only these fairings.
		Material fL_stage3A_mat = fairingL.GetComponent<MeshRenderer>().materials[0];
		Material fL_stage3B_mat = fairingL.GetComponent<MeshRenderer>().materials[1];
		Material fR_stage3A_mat = fairingR.GetComponent<MeshRenderer>().materials[0];
		Material fR_stage3B_mat = fairingR.GetComponent<MeshRenderer>().materials[1];
		// matInt is the alpha being animated. Reverse starts it at 0 to fade in; forward starts it
		// at 1 to fade out.
		float matInt = 1;

		// Before fading in, reverse reactivates the fairings and takes their names off the ignore
		// list, undoing what the forward branch does once its fade ends.
		if(ReverseCustomAnim){
			Debug.Log("DII-3 AAA");
		    fairingL.SetActive(true);
		    fairingR.SetActive(true);
		    removeAllfromIgnoreChildrenList(fairingL.name);
		    removeAllfromIgnoreChildrenList(fairingR.name);
		    matInt = 0;
		} else {
			Debug.Log("DII-3 AAA");
			matInt = 1;
		}
	
		Color fadeOutColor;

		if(ReverseCustomAnim){
			// The loop runs until alpha reaches 1. With duration 2 and a 60 fps frame rate, alpha
			// climbs by about 0.0083 per frame and needs about 120 frames.
			while (matInt < 1f)
	        {
	            // On its last frame the alpha can overshoot 1. The blocks below set it back to
	            // exactly 1, but only when one of their two flag combinations holds; otherwise the
	            // overshoot value stays on the materials.
	            matInt += (Time.deltaTime / duration);	
				fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
				fL_stage3A_mat.color = fadeOutColor;
				fL_stage3B_mat.color = fadeOutColor;
				fR_stage3A_mat.color = fadeOutColor;
				fR_stage3B_mat.color = fadeOutColor;
	            yield return null;	
	        }
		   	// This is the reset path. It plays stage_2 backwards at speed -3 and hands off to
		   	// DII_Stage3_FadeOut with a fade time of clip length / 3, which is how long the clip
		   	// runs at triple speed. For example, a 3 s clip gives a 1 s fade.
		   	if(matInt >= 1f && rocket_anim4_out && resetRocketAnim){
				Debug.Log("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);
				// The two numeric arguments here are 40 and 30, the reverse of the forward call's
				// 30 and 40.
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 1f, 40f, 30, false));
				Debug.Log("DII-3 AAA");
				matInt = 1;
				fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
				fL_stage3A_mat.color = fadeOutColor;
				fL_stage3B_mat.color = fadeOutColor;
				fR_stage3A_mat.color = fadeOutColor;
				fR_stage3B_mat.color = fadeOutColor;
				rocket_anim3_out = true;
				rocket_anim4_out = false;
				resetRocketAnim = true;
		   		// ReverseCustomAnim and resetRocketAnim are both left true when DII_Stage3_FadeOut
		   		// is started below.
		   		ReverseCustomAnim = true;
				clipIsPlaying = false;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                animat["stage_2"].speed = -3;
                animat.Play("stage_2");
                disableAnimationButtons(animPanelBtnList);
		   		Debug.Log("44444444--DII_Stage2_FadeOut");
				StartCoroutine(DII_Stage3_FadeOut(DII_Root, animat["stage_2"].length / 3.0f));
				Globals.Instance.currRocketStage = 2;
			} else if(matInt >= 1f && rocket_anim4_out && !resetRocketAnim){
				Debug.Log("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);
				StartCoroutine(rocketAnimButtonResetTimer(3f, false));
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 3f, 40f, 30, false));
				matInt = 1;
				fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
				fL_stage3A_mat.color = fadeOutColor;
				fL_stage3B_mat.color = fadeOutColor;
				fR_stage3A_mat.color = fadeOutColor;
				fR_stage3B_mat.color = fadeOutColor;
				rocket_anim3_out = true;
				rocket_anim4_out = false;
				ReverseCustomAnim = false;
				clipIsPlaying = false;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
				yield return new WaitForSeconds(3.3f);
				Globals.Instance.currRocketStage = 2;
		   	}
		} else {
			// The loop exits only once alpha is at most 0.01, so the check after it always passes.
			// Alpha is then set to exactly 0.
			while (matInt > 0.01f)
	        {
	            matInt -= (Time.deltaTime / duration);
				fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
				fL_stage3A_mat.color = fadeOutColor;
				fL_stage3B_mat.color = fadeOutColor;
				fR_stage3A_mat.color = fadeOutColor;
				fR_stage3B_mat.color = fadeOutColor;
	            yield return null;	
	        }
		   	if(matInt <= 0.01f){
				Debug.Log("----DII_Stage4_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);
				// Button reset takes 4.2 s and rotation 4 s. ReverseCustomAnim is false in this
				// branch, so both calls receive true.
				StartCoroutine(rocketAnimButtonResetTimer(4.2f, !ReverseCustomAnim));
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 4f, 30f, 40, !ReverseCustomAnim));
				matInt = 0;
				fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
				fL_stage3A_mat.color = fadeOutColor;
				fL_stage3B_mat.color = fadeOutColor;
				fR_stage3A_mat.color = fadeOutColor;
				fR_stage3B_mat.color = fadeOutColor;
				print("Finished fading them out, now disabling the fairings");
				fairingL.SetActive(false);
				fairingR.SetActive(false);
				addOncetoIgnoreChildrenList(fairingL.name);
				addOncetoIgnoreChildrenList(fairingR.name);
				// After the forward step only animation slot 4 stays available, so slots 1 to 3
				// are switched off.
				rocket_anim4_out = true;
                rocket_anim1_available = false;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = true;
			    Globals.Instance.currRocketStage = 4;
			}
		}
    }

    /// <summary>
    /// Fades the L-1011 aircraft, found under the object named PegasusXL_model. Of the materials
    /// fetched, only aircraft_mat is assigned a color.
    /// </summary>
    public IEnumerator PXL_Stage1_FadeOut(GameObject go, float duration)
    {
		GameObject stage_1 = go.transform.Find("stage_01").gameObject;
	    GameObject cap = stage_1.transform.Find("nozzle_cap").gameObject;
		GameObject aircraft = GameObject.Find("PegasusXL_model").transform.FindChild("L-1011").gameObject;
		Material cap_mat = cap.GetComponent<MeshRenderer>().material;
		Material aircraft_mat = aircraft.GetComponent<MeshRenderer>().material;

		float matInt = 1;
		// matInt and matInt2 start equal and change by the same step, so they always hold the same
		// value. The loops test matInt2, while the forward end check tests matInt.
		float matInt2;
		if(ReverseCustomAnim){
		    aircraft.SetActive(true);
		    removeAllfromIgnoreChildrenList(cap.name);
		    removeAllfromIgnoreChildrenList(aircraft.name);
            matInt = 0;
            matInt2 = 0;
		} else {
		    matInt = 1;
		    matInt2 = 1;
		}
	
		Color fadeOutColor;
		Color fadeOutColor2;

        if (ReverseCustomAnim)
        {
            // The reset branch is the last link of the rewind chain. It clears ReverseCustomAnim
            // and resetRocketAnim, clears rocketStage1Complete and sets the current stage to 1.
            if (resetRocketAnim)
            {
                while (matInt2 < 1.0f)
                {
                    matInt += (Time.deltaTime / duration);
                    matInt2 += (Time.deltaTime / duration);
                    // Both reverse branches tint the aircraft with the same color (0, 0.4, 0.008);
                    // only the variable that carries it differs.
                    fadeOutColor = new Color(0f, 0.4f, 0.008f, matInt);
                    fadeOutColor2 = new Color(0.64f, 0.64f, 0.64f, matInt2);
                    aircraft_mat.color = fadeOutColor;
                    yield return null;
                }
                if (matInt2 >= 1f)
                {
                    Debug.Log("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
                    enableRocketAnimButtons(!ReverseCustomAnim, animPanelBtnList);
                    matInt = 1;
                    matInt2 = 1;
                    // Keeps the parent's y and z euler angles and zeroes x.
                    Vector3 eulers = new Vector3(0, go.transform.parent.eulerAngles.y, go.transform.parent.eulerAngles.z);
                    go.transform.parent.eulerAngles = eulers;
                    fadeOutColor = new Color(0f, 0.4f, 0.008f, matInt);
                    fadeOutColor2 = new Color(0.64f, 0.64f, 0.64f, matInt2);
                    aircraft_mat.color = fadeOutColor;
                    rocket_anim1_out = false;
                    ReverseCustomAnim = false;
                    resetRocketAnim = false;
                    rocket_anim2_available = false;
                    rocket_anim1_out = false;
                    rocketStage1Complete = false;
                    Globals.Instance.currRocketStage = 1;
                }
            }
            else
            {
                while (matInt2 < 1.0f)
                {
                    matInt += (Time.deltaTime / duration);
                    matInt2 += (Time.deltaTime / duration);
                    fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
                    fadeOutColor2 = new Color(0f, 0.4f, 0.008f, matInt2);
                    aircraft_mat.color = fadeOutColor2;
		            yield return null;
		        }
		   		// The single-step reverse completes only when rocket_anim1_out is set and
		   		// PreviousCustomBtn is not. Otherwise no flag changes and the aircraft keeps the
		   		// loop's last alpha.
		   		if(matInt2 >= 1f && rocket_anim1_out && !PreviousCustomBtn){
                    Debug.Log("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
                    enableRocketAnimButtons(!ReverseCustomAnim, animPanelBtnList);
					matInt = 1;
					matInt2 = 1;
					fadeOutColor = new Color(0f, 0.4f, 0.008f, matInt);
					fadeOutColor2 = new Color(0.64f, 0.64f, 0.64f, matInt2);
					aircraft_mat.color = fadeOutColor;
			   		rocket_anim1_out = false;	
			   		ReverseCustomAnim = false;
                    rocket_anim2_available = false;
                    // This waits one more duration before clearing rocketStage1Complete, so the
                    // flag stays set for that long after the buttons are re-enabled.
                    yield return new WaitForSeconds(duration);
                    rocketStage1Complete = false;
                }
            }
        } else {
		    // Forward runs at 0.75 of the nominal rate. With duration 2, alpha falls 0.375 per
		    // second and takes about 2.66 s to go from 1 to 0.001.
		    while (matInt2 > 0.001f) {
				matInt -= (Time.deltaTime / duration) * 0.75f;
				matInt2 -= (Time.deltaTime / duration) * 0.75f;
				fadeOutColor = new Color(0f, 0.4f, 0.008f, matInt);
				fadeOutColor2 = new Color(0.64f, 0.64f, 0.64f, matInt2);
		        aircraft_mat.color = fadeOutColor;
                yield return null;
			}
	   	   	// Stage 1 is marked complete and the current stage becomes 2, the same point the reset
	   	   	// branch rewinds to with stage 1.
	   	   	if(matInt <= 0.001f){
                Debug.Log("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
                enableRocketAnimButtons(!ReverseCustomAnim, animPanelBtnList);
				aircraft.SetActive(false);
				matInt = 0;
				rocket_anim1_out = true;
				addOncetoIgnoreChildrenList(aircraft.name);
                rocketStage1Complete = true;
                Globals.Instance.currRocketStage = 2;
	   	   	}
		}
    }

    /// <summary>
    /// Fades the nozzle_cap of stage_01 and swaps it with the Thruster (7) object: the cap is shown
    /// while the thruster is hidden, and the other way round.
    /// </summary>
    public IEnumerator PXL_Stage2_FadeOut(GameObject go, float duration)
    {
		GameObject cap = go.transform.Find("stage_01").transform.Find("nozzle_cap").gameObject;
		Material cap_mat = cap.GetComponent<MeshRenderer>().material;

		float matInt = 1;
		Debug.Log("PXL_Stage2_FadeOut  --  ReverseCustomAnim: "+ReverseCustomAnim+"  --  ");

        // launchTime is 3 s for a single reverse step and 1.5 s inside a reset chain. The forward
        // branch overwrites it with 4 s.
        float launchTime = 3.0f;

        if (resetRocketAnim)
        {
            launchTime = 1.5f;
        }

        Color fadeOutColor;

		if(ReverseCustomAnim){
			cap.SetActive(true);
			matInt = 0;

            fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);

			// Reverse hides and ignores the thruster before the cap fades in. Forward shows the
			// thruster and hides the cap only after the cap has faded out.
			go.transform.Find("stage_01").transform.Find("Thruster (7)").gameObject.SetActive(false);
			addOncetoIgnoreChildrenList("Thruster (7)");

			while (matInt < 1.0f)
	        {
	            matInt += (Time.deltaTime / duration);
				fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
				cap_mat.color = fadeOutColor;
	            yield return null;	
	        }
		   	if(matInt >= 1f){
				matInt = 1;
                StartCoroutine(rocketAnimButtonResetTimer(launchTime, false));
				// Here the two numeric arguments are 18 and 0.02, against 0 and 18 in the forward
				// call.
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, launchTime, 18f, 0.02f, false));
                // In a reset chain this waits launchTime * 1.2, which is 1.8 s with launchTime
                // 1.5. It then plays stage_1 backwards at normal speed and starts
                // PXL_Stage1_FadeOut with a 1 s fade. ReverseCustomAnim and resetRocketAnim are
                // still true, so that coroutine takes its reset branch.
                if (resetRocketAnim)
                {
                    yield return new WaitForSeconds(launchTime * 1.2f);
                    animat["stage_1"].speed = -1;
                    animat.Play("stage_1");
                    rocket_anim1_available = true;
                    rocket_anim2_out = false;
                    rocket_anim3_available = false;
                    StartCoroutine(PXL_Stage1_FadeOut(go, 1f));
                }
			}
		} else {
            launchTime = 4.0f;
			Debug.Log("go.name: "+go.name);
		    // The cap fades at the same 0.75 rate as the aircraft in PXL_Stage1_FadeOut.
		    while (matInt > 0.001f) {
				matInt -= (Time.deltaTime / duration) * 0.75f;
				fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
				cap_mat.color = fadeOutColor;
	            yield return null;
			}
	   	   	if(matInt <= 0.001f){

				go.transform.Find("stage_01").transform.Find("Thruster (7)").gameObject.SetActive(true);
				removeAllfromIgnoreChildrenList("Thruster (7)");
				cap.SetActive(false);
				addOncetoIgnoreChildrenList(cap.name);
				StartCoroutine(rocketAnimButtonResetTimer(launchTime, true));
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, launchTime, 0f, 18f, true));
	   	   	}
		}
        // This final yield gives one more frame before the coroutine finishes.
        yield return true;
    }

	/// <summary>
	/// Fades the stage_01 child, held in the local named stage_2. Its renderer must have at least
	/// three materials, indices 0 to 2.
	/// </summary>
	public IEnumerator PXL_Stage3_FadeOut(GameObject go, float duration)
    {
        Debug.Log("PXL_Stage3_FadeOut  --  ReverseCustomAnim: "+ReverseCustomAnim);
		GameObject stage_2 = go.transform.Find("stage_01").gameObject;
		Material stage2A_mat = stage_2.GetComponent<MeshRenderer>().materials[0];
		Material stage2B_mat = stage_2.GetComponent<MeshRenderer>().materials[1];
		Material stage2C_mat = stage_2.GetComponent<MeshRenderer>().materials[2];

		float matInt = 1;

		if(ReverseCustomAnim){
		    stage_2.SetActive(true);
		    removeAllfromIgnoreChildrenList(stage_2.name);
		    matInt = 0;
		} else {
		    matInt = 1;
		}
	

		Color fadeOutColor;

		if(ReverseCustomAnim){
			// The reverse loop ends when alpha reaches 1, as in DII_Stage4_FadeOut.
			while (matInt < 1f)
	        {
	            matInt += (Time.deltaTime / duration);
				fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
				stage2A_mat.color = fadeOutColor;
				stage2B_mat.color = fadeOutColor;
				stage2C_mat.color = fadeOutColor;
	            yield return null;	
	        }
		   	// The reset path hides thruster_stage_02 and writes fixed alpha keys into the Thruster
		   	// (7) particle systems. It then plays stage_2 backwards at speed -3 and, after a wait,
		   	// starts PXL_Stage2_FadeOut on PXL_Root.
		   	if(matInt >= 1f && rocket_anim3_out && resetRocketAnim){
				Debug.Log("LLLL");
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, animat["stage_2"].length, 28f, 18f, !ReverseCustomAnim));
		        go.transform.Find("stage_02").transform.Find("thruster_stage_02").gameObject.SetActive(false);
		        addOncetoIgnoreChildrenList("thruster_stage_02");
				matInt = 1;
				fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
				stage2A_mat.color = fadeOutColor;
				stage2B_mat.color = fadeOutColor;
				stage2C_mat.color = fadeOutColor;

				// OO_FS keys fall linearly from 1 to 0 across the gradient and T7 keys hold 1
				// throughout. WS keys hold 1 until 0.709, then drop to 0. The *1 factors leave the
				// values unchanged.
				GradientAlphaKey[] PXL_OO_FS_GrAlpha = new GradientAlphaKey[2];
				PXL_OO_FS_GrAlpha[0] = new GradientAlphaKey(1, 0.0f*1f);
				PXL_OO_FS_GrAlpha[1] = new GradientAlphaKey(0, 1f*1f);
				GradientAlphaKey[] PXL_T7_GrAlpha = new GradientAlphaKey[2];
				PXL_T7_GrAlpha[0] = new GradientAlphaKey(1, 0.0f);
				PXL_T7_GrAlpha[1] = new GradientAlphaKey(1, 1f);
			
				GradientAlphaKey[] PXL_WS_GrAlpha = new GradientAlphaKey[2];
				PXL_WS_GrAlpha[0] = new GradientAlphaKey(1, (0.709f)*1);
				PXL_WS_GrAlpha[1] = new GradientAlphaKey(0, 1f*1);

				// Thruster (7) is deactivated and ignored before its keys are set. This matches
				// the state that PXL_Stage2_FadeOut's reverse branch also puts it in.
				PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").gameObject.SetActive(false);
				addOncetoIgnoreChildrenList("Thruster (7)");
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").gameObject, PXL_T7_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Orange Outer").gameObject, PXL_OO_FS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").gameObject, PXL_WS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("fire smoke").gameObject, PXL_OO_FS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("white smoke").gameObject, PXL_WS_GrAlpha);

                matInt = 1;

				rocket_anim1_out = true;
				rocket_anim2_out = true;
                rocket_anim2_available = true;
				rocket_anim3_out = false;
                rocket_anim4_available = false;
                    resetRocketAnim = true;
                    ReverseCustomAnim = true;
                    clipIsPlaying = false;
                    animat["stage_2"].speed = -3;
                    animat.Play("stage_2");
                    // At speed -3 the clip runs for length / 3, but the wait is length * 1.3. For
                    // a 3 s clip, the clip ends after 1 s, the wait lasts 3.9 s, and the next fade
                    // then takes 1 s.
                    yield return new WaitForSeconds(animat["stage_2"].length * 1.3f);
                Debug.Log("MMMM");
                disableAnimationButtons(animPanelBtnList);
				StartCoroutine(PXL_Stage2_FadeOut(PXL_Root, animat["stage_2"].length/3.0f));
			} else if(matInt >= 1f && rocket_anim3_out && !resetRocketAnim){
                Debug.Log("####aaaaaaaaa####");
				float rotationTime = 3.0f;
				StartCoroutine(rocketAnimButtonResetTimer(rotationTime, !ReverseCustomAnim));
		        StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, rotationTime, 28f, 18f, !ReverseCustomAnim));
				yield return new WaitForSeconds(rotationTime);
				matInt = 1;
			    GradientAlphaKey[] PXL_OO_FS_GrAlpha = new GradientAlphaKey[2];
				PXL_OO_FS_GrAlpha[0] = new GradientAlphaKey(1, 0.0f*1);
				PXL_OO_FS_GrAlpha[1] = new GradientAlphaKey(0, 1f*1);
			    GradientAlphaKey[] PXL_T7_GrAlpha = new GradientAlphaKey[2];
				PXL_T7_GrAlpha[0] = new GradientAlphaKey(1, 0.0f);
				PXL_T7_GrAlpha[1] = new GradientAlphaKey(1, 1f);
			    GradientAlphaKey[] PXL_WS_GrAlpha = new GradientAlphaKey[2];
				PXL_WS_GrAlpha[0] = new GradientAlphaKey(1, (0.709f)*1);
				PXL_WS_GrAlpha[1] = new GradientAlphaKey(0, 1f*1);

				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").gameObject, PXL_T7_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Orange Outer").gameObject, PXL_OO_FS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").gameObject, PXL_WS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("fire smoke").gameObject, PXL_OO_FS_GrAlpha);
				setSingleParticleSystemAlphaColorKeys(PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("white smoke").gameObject, PXL_WS_GrAlpha);

				PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Orange Outer").gameObject.SetActive(true);
				PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("fire smoke").gameObject.SetActive(true);
				PXL_Root.transform.Find("stage_01").transform.Find("Thruster (7)").transform.Find("Thruster Smoke").transform.Find("white smoke").gameObject.SetActive(true);
                rocket_anim2_out = true;
                rocket_anim3_out = false;
                ReverseCustomAnim = false;
                clipIsPlaying = false;
                rocket_anim1_available = false;
                rocket_anim2_available = true;
                rocket_anim3_available = true;
                rocket_anim4_available = false;
			} 
		} else {

			// The particles fade over 30% of duration. With duration 3 that is 0.9 s, while the
			// stage_01 materials take about 2.97 s to reach 0.01.
			float fadeSpeedFactor = 0.3f;

			StartCoroutine(fadeSingleParticleSystem(go.transform.Find("stage_01"	).Find("Thruster (7)").Find("Orange Outer").gameObject, 1f, 0f, duration * fadeSpeedFactor));
			StartCoroutine(fadeSingleParticleSystem(go.transform.Find("stage_01"	).Find("Thruster (7)").Find("Thruster Smoke").Find("fire smoke").gameObject, 1f, 0f, duration * fadeSpeedFactor));
			StartCoroutine(fadeSingleParticleSystem(go.transform.Find("stage_01"	).Find("Thruster (7)").Find("Thruster Smoke").Find("white smoke").gameObject, 1f, 0f, duration * fadeSpeedFactor));

			while (matInt > 0.01f)
	        {
	            matInt -= (Time.deltaTime / duration);


                fadeOutColor = new Color(0.64f, 0.64f, 0.64f, matInt);
                   
                stage2A_mat.color = fadeOutColor;
                stage2B_mat.color = fadeOutColor;
                stage2C_mat.color = fadeOutColor;
									
	            yield return null;	
	        }
		   	// This is always true once the loop ends. It hides stage_01, removes thruster_stage_02
		   	// from the ignore list, activates that thruster and sets the current stage to 3.
		   	if(matInt <= 0.01f){

                float rotationTime = 3.0f;
				StartCoroutine(rocketAnimButtonResetTimer(rotationTime, !ReverseCustomAnim));
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, rotationTime, 18f, 28f, !ReverseCustomAnim));

				matInt = 0;
				
				stage_2.SetActive(false);
				addOncetoIgnoreChildrenList(stage_2.name);


                Debug.Log(" ---------- SETTING thruster_stage_02 to Active ----------" );					
				removeAllfromIgnoreChildrenList("thruster_stage_02");

				go.transform.Find("stage_02").transform.Find("thruster_stage_02").gameObject.SetActive(true);
				rocket_anim2_out = true;
    			Globals.Instance.currRocketStage = 3;

			}
		}
    }



}
