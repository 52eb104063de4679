/*
 * Drives the Atlas V 551 stage transitions as Unity coroutines that switch child objects on and
 * off, fade material alphas and particle systems, and start helper coroutines for rotation,
 * movement and button timers. ATLASV551_Stage2_FadeOut fades the five solid boosters and
 * ATLASV551_Stage3_FadeOut fades the fairings and load-reactor rings. Both coroutines read
 * ReverseCustomAnim to choose between fading parts out and fading them back in. They share the
 * rocket_animN_out and rocket_animN_available flags, ReverseCustomAnim, resetRocketAnim,
 * clipIsPlaying and Globals.Instance.currRocketStage with the rest of the partial class. In reset
 * mode the calls chain: a reversed stage 3 starts a reversed stage 2, which ends by starting
 * ATLASV551_Stage1ParticleControlREV at three times speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// S3 d_remote build list.
/// Controls the stage configuration for an Atlas V 551 show case rocket.
/// All remote stages and their components are refereced in this file.
/// Particle system, line trails, and animations within an interactive remote are controlled here.
/// </summary>
public partial class S3D_buildlist : MonoBehaviour {


	//********************* Atlas V 551 Line Trail Controls ********************
	public IEnumerator ATLASV551_Stage1ParticleControlREV(GameObject go, float speedFactor) {
        // Rewinds the rocket onto the pad. Every wait and helper duration is divided by
        // speedFactor, so a factor of 3 turns the 2.16 s pause into 0.72 s and the 3 s descent
        // into 1 s. A speedFactor of zero makes these divisions infinite.
        Debug.Log("^%^%^%^%^%^%^% Particle Control REV AAA");
        //**************  Set ignore particles *********************
        addOncetoIgnoreChildrenList("Atlas Thruster");
        addOncetoIgnoreChildrenList("solid_01 Thruster");
        addOncetoIgnoreChildrenList("solid_02 Thruster");
        addOncetoIgnoreChildrenList("solid_03 Thruster");
        addOncetoIgnoreChildrenList("solid_04 Thruster");
        addOncetoIgnoreChildrenList("solid_05 Thruster");
        addOncetoIgnoreChildrenList("liquid_01 Thruster");
        addOncetoIgnoreChildrenList("liquid_02 Thruster");
        addOncetoIgnoreChildrenList("Atlas Thruster");
        addOncetoIgnoreChildrenList("Tunnel Smoke");
        addOncetoIgnoreChildrenList("Gantry Smoke");
        addOncetoIgnoreChildrenList("thruster_fan_1");
        addOncetoIgnoreChildrenList("thruster_fan_2");
        addOncetoIgnoreChildrenList("thruster_fan_3");
        addOncetoIgnoreChildrenList("thruster_fan_4");
        addOncetoIgnoreChildrenList("thruster_fan_5");


        //************ Initial Particle states, deactivated
        go.transform.Find("Tunnel Smoke").gameObject.SetActive(false);
        go.transform.Find("Gantry Smoke").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_01").Find("solid_01 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_02").Find("solid_02 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_03").Find("solid_03 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_04").Find("solid_04 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_05").Find("solid_05 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters").Find("liquid_01 Thruster").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters").Find("liquid_02 Thruster").gameObject.SetActive(false);
        // The fan rotation coroutines start while the fans are still active, and the lines below
        // then deactivate them. All five fans get the same 0.2 and -74 arguments.
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_01").Find("thruster_fan_1").gameObject, 0.2f, -74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_02").Find("thruster_fan_2").gameObject, 0.2f, -74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_03").Find("thruster_fan_3").gameObject, 0.2f, -74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_04").Find("thruster_fan_4").gameObject, 0.2f, -74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_05").Find("thruster_fan_5").gameObject, 0.2f, -74f));
        go.transform.Find("_root").Find("1st_stage").Find("solid_01").Find("thruster_fan_1").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_02").Find("thruster_fan_2").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_03").Find("thruster_fan_3").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_04").Find("thruster_fan_4").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("solid_05").Find("thruster_fan_5").gameObject.SetActive(false);

        //********** Countdown Timers based on clip speed
        go.transform.Find("_root").Find("Atlas Thruster").gameObject.SetActive(false);
        // The button timer and the model rotation run alongside the rest of this coroutine and are
        // not awaited. With speedFactor 3 they last about 1.73 s and 1.67 s.
        StartCoroutine(rocketAnimButtonResetTimer(5.2f / speedFactor, false));                                      //move from 0 to 1  length=5.2
        StartCoroutine(rotateRocketModelAboutLocalY(go, 5f / speedFactor, 10f, 0.3f, false));

        //***************** Set Boolean Buttons
        rocket_anim1_out = false;
        rocket_anim1_available = true;
        rocket_anim2_available = false;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        Globals.Instance.currRocketStage = 0;

        //************  Main Moving 1 stage rocket down to the ground tower
        yield return new WaitForSeconds(2.16f / speedFactor);
        StartCoroutine(moveRocket(go.transform.Find("_root").gameObject, new Vector3(0f, -0.045f, 0f), 3f / speedFactor));

        //*** Turn on cables ***
        yield return new WaitForSeconds(3.8f / speedFactor);
        //******** Remove Ignored Children NOW  for all cables ********
        removeAllfromIgnoreChildrenList("Gantry_Atlas");

        //************** Display Cables
        //Reset cables positions and display cables
        go.transform.Find("Gantry_Atlas").Find("hose_01").localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.Find("Gantry_Atlas").Find("hose_02").localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.Find("Gantry_Atlas").Find("hose_03").localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.Find("Gantry_Atlas").Find("hose_04").localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.Find("Gantry_Atlas").Find("hose_05").localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.Find("Gantry_Atlas").gameObject.SetActive(true);
        // This 0.2 s cable fade-in is not divided by speedFactor.
        StartCoroutine(fadeChildren(go.transform.Find("Gantry_Atlas").gameObject, 0, 1, 0.2f));

        //remove dead flames
        resetAtlasV551Stage1ParticleFades(go);
        yield return new WaitForSeconds(0.2f / speedFactor);

        //************** Set the collider base manually after moving down to the ground
        go.transform.Find("Thruster_Collider").position = new Vector3(0f, 0f, -0.3355f);
        yield return new WaitForSeconds(0.1f / speedFactor);

        // Unity's scheduler treats a yielded value such as false as a one-frame wait, after which
        // the coroutine ends.
        yield return false;
    }

    //END ATLASV551_Stage1ParticleControlREV ***********
    //************************* Atlas V Solid Rocket Booster Animation ****************************
    public IEnumerator ATLASV551_Stage2_FadeOut(GameObject go, float duration) {        //Solid rocket boosters
        // ReverseCustomAnim picks the direction. Forward fades the booster flames and materials
        // out and marks stage 2 reached. Reverse rotates the model, plays stage_2 backwards and
        // fades the boosters back in. What happens next depends on resetRocketAnim.
        Debug.Log("*****~~~~~*****~~~~~*****~~~~~ ATLASV551_Stage2_FadeOut: -- go:" + go.name + "  --  duration: " + duration + "  --  ReverseCustomAnim: " + ReverseCustomAnim);
        // Unlike the stage 1 rewind, go here must directly hold 1st_stage, and its parent is the
        // object that gets rotated. Stage 3 passes ATLASV551_Root for this reason.
        GameObject stage_1 = go.transform.FindChild("1st_stage").gameObject;
        GameObject solid_1 = stage_1.transform.Find("solid_01").gameObject;
        GameObject solid_2 = stage_1.transform.Find("solid_02").gameObject;
        GameObject solid_3 = stage_1.transform.Find("solid_03").gameObject;
        GameObject solid_4 = stage_1.transform.Find("solid_04").gameObject;
        GameObject solid_5 = stage_1.transform.Find("solid_05").gameObject;
        // Reading .materials gives this renderer's own material instances, so the fades below
        // affect only these boosters. Each booster renderer needs at least two materials, or the
        // index 1 reads throw.
        Material solid1A_mat = solid_1.GetComponent<MeshRenderer>().materials[0];
        Material solid1B_mat = solid_1.GetComponent<MeshRenderer>().materials[1];
        Material solid2A_mat = solid_2.GetComponent<MeshRenderer>().materials[0];
        Material solid2B_mat = solid_2.GetComponent<MeshRenderer>().materials[1];
        Material solid3A_mat = solid_3.GetComponent<MeshRenderer>().materials[0];
        Material solid3B_mat = solid_3.GetComponent<MeshRenderer>().materials[1];
        Material solid4A_mat = solid_4.GetComponent<MeshRenderer>().materials[0];
        Material solid4B_mat = solid_4.GetComponent<MeshRenderer>().materials[1];
        Material solid5A_mat = solid_5.GetComponent<MeshRenderer>().materials[0];
        Material solid5B_mat = solid_5.GetComponent<MeshRenderer>().materials[1];
        
        //*********** Particles and other assets *************
        GameObject sThruster1 = stage_1.transform.Find("solid_01").Find("solid_01 Thruster").gameObject;
        GameObject sThruster2 = stage_1.transform.Find("solid_02").Find("solid_02 Thruster").gameObject;
        GameObject sThruster3 = stage_1.transform.Find("solid_03").Find("solid_03 Thruster").gameObject;
        GameObject sThruster4 = stage_1.transform.Find("solid_04").Find("solid_04 Thruster").gameObject;
        GameObject sThruster5 = stage_1.transform.Find("solid_05").Find("solid_05 Thruster").gameObject;
        GameObject sFan1 = stage_1.transform.Find("solid_01").Find("thruster_fan_1").gameObject;
        GameObject sFan2 = stage_1.transform.Find("solid_02").Find("thruster_fan_2").gameObject;
        GameObject sFan3 = stage_1.transform.Find("solid_03").Find("thruster_fan_3").gameObject;
        GameObject sFan4 = stage_1.transform.Find("solid_04").Find("thruster_fan_4").gameObject;
        GameObject sFan5 = stage_1.transform.Find("solid_05").Find("thruster_fan_5").gameObject;

        //************* Setup visuable and invisible first *********
        float matInt_1;
            //Custom Reverse Animation being used to reverse this anim
        if (ReverseCustomAnim == true) {
            solid_1.SetActive(true);                                      //make all child parts visible for fading in, and remove from ingnore list for particle controller
            solid_2.SetActive(true);
            solid_3.SetActive(true);
            solid_4.SetActive(true);
            solid_5.SetActive(true);
            //Remove from ignore list
            removeAllfromIgnoreChildrenList(solid_1.name);
            removeAllfromIgnoreChildrenList(solid_2.name);
            removeAllfromIgnoreChildrenList(solid_3.name);
            removeAllfromIgnoreChildrenList(solid_4.name);
            removeAllfromIgnoreChildrenList(solid_5.name);
            //*******************
            matInt_1 = 0.0f;
	    } else {
            //forward Animation
            matInt_1 = 1.0f;
        }


        Color fadeOutColor;

        //************ Animation Methods *************
        //***** Reverse Animation Case
        if (ReverseCustomAnim == true) {
            Debug.Log("*****~~~~~*****~~~~~*****~~~~~ ATLASV551_Stage2_FadeOut:  AAAA  --  resetRocketAnim: " + resetRocketAnim);
            // rotationTime is 5 s, or 5/3 ≈ 1.67 s during a reset. The rotation runs for 0.8 of it
            // (4 s or 1.33 s) and the wait below is 0.7 of it (3.5 s or 1.17 s), so the clip
            // starts while the rotation still has a tenth of its time left.
            float rotationTime = (5f);
            if (resetRocketAnim == true) {
                rotationTime = rotationTime / 3f;
            }
            // This branch only runs with ReverseCustomAnim true, so !ReverseCustomAnim passes
            // false.
            StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, rotationTime * 0.8f, 20f, 10f, !ReverseCustomAnim));
            yield return new WaitForSeconds(0.7f * rotationTime);              //wait for this time to pass
            if (resetRocketAnim == false) {
                // The button timer lasts 0.9 of the stage_2 clip length and is started only
                // outside reset mode.
                StartCoroutine(rocketAnimButtonResetTimer(animat["stage_2"].length * 0.9f, !ReverseCustomAnim));
            }
            //**** Play Animation
            animat["stage_2"].speed = -1f;
            animat["stage_2"].time = animat["stage_2"].length;
            animat.Play("stage_2");
            //******** Parts fading continue
            while (matInt_1 < 1.0f) {
                matInt_1 += (Time.deltaTime / duration);
                fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt_1);
                solid1A_mat.color = fadeOutColor;
                solid1B_mat.color = fadeOutColor;
                solid2A_mat.color = fadeOutColor;
                solid2B_mat.color = fadeOutColor;
                solid3A_mat.color = fadeOutColor;
                solid3B_mat.color = fadeOutColor;
                solid4A_mat.color = fadeOutColor;
                solid4B_mat.color = fadeOutColor;
                solid5A_mat.color = fadeOutColor;
                solid5B_mat.color = fadeOutColor;

                yield return null;
            }
            //*************
            if (matInt_1 >= 1.0f && rocket_anim2_out == true && resetRocketAnim == true) {
                Debug.Log("***** AAA");
                //min int boundary fix before exiting 
                matInt_1 = 1.0f;
                rocket_anim1_out = true;
                rocket_anim2_out = false;
                rocket_anim1_available = true;
                rocket_anim2_available = true;
                rocket_anim3_available = false;
                ReverseCustomAnim = false;
                resetRocketAnim = false;
                hideResetButton();
                // Reset path. The thruster particle gradients are set opaque at the start and
                // transparent at 0.965 of their lifetime, and the fans fade from 0.78 to 0.349
                // over 0.2 s.
                float sThrusterFadeOut = 0.2f;
                //******* Fade out thruster particles ***********
                GradientAlphaKey[] alphaKeys = new GradientAlphaKey[2];
                alphaKeys[0] = new GradientAlphaKey(1f, 0f);
                alphaKeys[1] = new GradientAlphaKey(0f, 0.965f);
                setSingleParticleSystemAlphaColorKeys(sThruster1, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster2, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster3, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster4, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster5, alphaKeys);
                //*********************
                StartCoroutine(fadeFans(sFan1, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan2, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan3, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan4, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan5, 0.78f, 0.349f, sThrusterFadeOut, true));
                GameObject comps = GameObject.Find(Globals.Instance.currModel);
                // StartCoroutine runs the rewind up to its first yield before returning, and the
                // rewind sets the stage to 0 before that yield. So the 2 written here is replaced
                // within the same frame.
                Globals.Instance.currRocketStage = 2;
                // This chains the pad rewind at three times speed. All of its waits are divided by
                // this 3.0. It sets the stage to 0.
                StartCoroutine(ATLASV551_Stage1ParticleControlREV(comps, 3.0f));  //line trails REV
                StartCoroutine(RocketShadowCtrl(comps));
                //***** UNCHECK after complete
                rocketStage1Complete = false;
                clipIsPlaying = false;
            } else if (matInt_1 >= 1.0f && rocket_anim2_out == true && resetRocketAnim == false) {
                // Normal reverse. It sets the same button flags as the reset path, but it leaves
                // the reset button, currRocketStage and resetRocketAnim untouched and does not
                // rewind stage 1. Its fan fade lasts 0.02 s, a tenth of the reset path's.
                Debug.Log("***** BBB");
                Debug.Log("rocket_anim1_out = true;");
                rocket_anim1_out = true;
                rocket_anim2_out = false;
                rocket_anim1_available = true;
                rocket_anim2_available = true;
                rocket_anim3_available = false;
                ReverseCustomAnim = false;
                GameObject comps = GameObject.Find(Globals.Instance.currModel);
                StartCoroutine(RocketShadowCtrl(comps));
                rocketStage1Complete = false;
                clipIsPlaying = false;
                float sThrusterFadeOut = 0.02f;
                //******* Fade out thruster particles ***********
                GradientAlphaKey[] alphaKeys = new GradientAlphaKey[2];
                alphaKeys[0] = new GradientAlphaKey(1f, 0f);
                alphaKeys[1] = new GradientAlphaKey(0f, 0.965f);
                setSingleParticleSystemAlphaColorKeys(sThruster1, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster2, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster3, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster4, alphaKeys);
                setSingleParticleSystemAlphaColorKeys(sThruster5, alphaKeys);
                //*********************
                StartCoroutine(fadeFans(sFan1, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan2, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan3, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan4, 0.78f, 0.349f, sThrusterFadeOut, true));
                StartCoroutine(fadeFans(sFan5, 0.78f, 0.349f, sThrusterFadeOut, true));
            }

        } else {
            Debug.Log("*****~~~~~*****~~~~~*****~~~~~ ATLASV551_Stage2_FadeOut:  BBBBB");
            // Forward path. The flames fade out and the fans fade from 0.349 to 0.78 over half the
            // duration; with duration 4 both take 2 s.
            float flameFadeTime = 0.5f * duration;
            //turn off flames
            StartCoroutine(fadeSingleParticleSystem(sThruster1, 1, 0, flameFadeTime)); //flame fadeout two x slow
            StartCoroutine(fadeSingleParticleSystem(sThruster2, 1, 0, flameFadeTime)); //flame fadeout two x slow
            StartCoroutine(fadeSingleParticleSystem(sThruster3, 1, 0, flameFadeTime)); //flame fadeout two x slow
            StartCoroutine(fadeSingleParticleSystem(sThruster4, 1, 0, flameFadeTime)); //flame fadeout two x slow
            StartCoroutine(fadeSingleParticleSystem(sThruster5, 1, 0, flameFadeTime)); //flame fadeout two x slow
                                                                                       //Fan fadein
            StartCoroutine(fadeFans(sFan1, 0.349f, 0.78f, flameFadeTime, false));
            StartCoroutine(fadeFans(sFan2, 0.349f, 0.78f, flameFadeTime, false));
            StartCoroutine(fadeFans(sFan3, 0.349f, 0.78f, flameFadeTime, false));
            StartCoroutine(fadeFans(sFan4, 0.349f, 0.78f, flameFadeTime, false));
            StartCoroutine(fadeFans(sFan5, 0.349f, 0.78f, flameFadeTime, false));

            // This fixed 0.2 s pause is not scaled by duration.
            yield return new WaitForSeconds(0.2f);              //wait for this time to pass

                // The alpha falls by 1.05 × deltaTime/duration per frame and stops at or below
                // 0.01. Going from 1 to 0.01 therefore takes about 0.99/1.05 ≈ 0.94 of duration.
                while (matInt_1 > 0.01f) {
                    matInt_1 -= (Time.deltaTime / duration * 1.05f);
                    fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt_1);
                    solid1A_mat.color = fadeOutColor;
                    solid1B_mat.color = fadeOutColor;
                    solid2A_mat.color = fadeOutColor;
                    solid2B_mat.color = fadeOutColor;
                    solid3A_mat.color = fadeOutColor;
                    solid3B_mat.color = fadeOutColor;
                    solid4A_mat.color = fadeOutColor;
                    solid4B_mat.color = fadeOutColor;
                    solid5A_mat.color = fadeOutColor;
                    solid5B_mat.color = fadeOutColor;

                    yield return null;
                }

                // The loop above exits only once the alpha is at or below 0.01, so this block runs
                // every time the forward fade finishes.
                if (matInt_1 <= 0.01f) {
                Debug.Log("*****~~~~~*****~~~~~*****~~~~~ ATLASV551_Stage2_FadeOut:  CCCCC -- Duration");
                // ReverseCustomAnim is false in this branch, so true is passed. The 5.2 s timer
                // and the 5 s rotation use fixed lengths, not duration.
                StartCoroutine(rocketAnimButtonResetTimer(5.2f, !ReverseCustomAnim));
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 5f, 10f, 20f, !ReverseCustomAnim));
                matInt_1 = 0f;
                    // The boosters stay active at near-zero alpha. These flags mark stage 2 as
                    // out, disable the first button and enable the second and third.
                    rocketStage1Complete = true;
                    rocket_anim2_out = true;
                    rocket_anim1_available = false;
                    rocket_anim2_available = true;
                    rocket_anim3_available = true;
                    Globals.Instance.currRocketStage = 2;
                }
            }
        }

    //**********************  Override Coroutines  STAGE 3 *************************
    public IEnumerator ATLASV551_Stage3_FadeOut(GameObject go, float duration) { 
        // Fades the Centaur fairings and forward load-reactor rings, following the same pattern as
        // the booster fade: reverse fades the parts in and can chain the stage 2 rewind, and
        // forward fades them out and hides them.
        Debug.Log("~~~~~~~~~~~~~~~ ATLASV551_Stage3_FadeOut   go: " + go.name);
        // Each fairing renderer must carry two materials. Each ring uses its single instance
        // obtained through .material.
        GameObject stage_2 = go.transform.FindChild("2nd_stage_centaur").gameObject;
        GameObject fL = stage_2.transform.FindChild("fairing_left").gameObject;
        GameObject fR = stage_2.transform.FindChild("fairing_right").gameObject;
        GameObject ringL = stage_2.transform.FindChild("forward_load_reactor_L").gameObject;
        GameObject ringR = stage_2.transform.FindChild("forward_load_reactor_R").gameObject;
        Material solid1A_mat = fL.GetComponent<MeshRenderer>().materials[0];
        Material solid1B_mat = fL.GetComponent<MeshRenderer>().materials[1];
        Material solid2A_mat = fR.GetComponent<MeshRenderer>().materials[0];
        Material solid2B_mat = fR.GetComponent<MeshRenderer>().materials[1];
        Material ringL_mat = ringL.GetComponent<MeshRenderer>().material;
        Material ringR_mat = ringR.GetComponent<MeshRenderer>().material;
        //************* Setup visuable and invisible first *********
        float matInt_1;

        // In reverse, all four parts are re-enabled and taken off the ignore list before they fade
        // in from alpha 0.
        if (ReverseCustomAnim == true) {
            fL.SetActive(true);                                      //make all child parts visible for fading in, and remove from ingnore list for particle controller
            fR.SetActive(true);
            ringL.SetActive(true);
            ringR.SetActive(true);
            //Remove from ignore list
            removeAllfromIgnoreChildrenList(fL.name);
            removeAllfromIgnoreChildrenList(fR.name);
            removeAllfromIgnoreChildrenList(ringL.name);
            removeAllfromIgnoreChildrenList(ringR.name);
            matInt_1 = 0.0f;
        } else {
            matInt_1 = 1.0f;
        }

        //************ Animation Methods *************
        Color fadeOutColor;
        if (ReverseCustomAnim == true) {
            while (matInt_1 < 1.0f) {
                // The reverse fade is five times faster than duration alone would give; with
                // duration 2 the alpha reaches 1 in about 0.4 s.
                matInt_1 += (Time.deltaTime / duration * 5f);
                fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt_1);
                solid1A_mat.color = fadeOutColor;
                solid1B_mat.color = fadeOutColor;
                solid2A_mat.color = fadeOutColor;
                solid2B_mat.color = fadeOutColor;
                ringL_mat.color = fadeOutColor;
                ringR_mat.color = fadeOutColor;

                yield return null;
            }
            // Both outcomes need rocket_anim2_out to be true. If it is false, the parts are
            // visible again but no flags change.
            if (matInt_1 >= 1.0f && rocket_anim2_out == true && resetRocketAnim == true) {
                Debug.Log("%%%%%%%%%  BBBBBBBB");
                Debug.Log("~~~~~~~~~~~~~~~ ATLASV551_Stage3_FadeOut   go.transform.parent.gameObject.name: " + go.transform.parent.gameObject.name);
                // The model rotation lasts a quarter of the stage_2 clip length. The fixed
                // 1.4433333 s wait that follows does not depend on that length.
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, animat["stage_2"].length / 4f, 30f, 20f, !ReverseCustomAnim));
                yield return new WaitForSeconds(1.4433333f);
                matInt_1 = 1.0f;
                rocket_anim3_out = false;
                // ReverseCustomAnim stays true and resetRocketAnim is not cleared. The stage 2
                // coroutine started below therefore takes its reverse reset path, provided
                // rocket_anim2_out is still true.
                ReverseCustomAnim = true;
                hideResetButton();
                rocket_anim1_available = false;
                rocket_anim2_available = true;
                rocket_anim3_available = true;
                rocket_anim4_available = false;
                rocket_anim3_out = false;
                clipIsPlaying = false;
                // The panel buttons are disabled before the chained stage 2 rewind starts. It gets
                // a third of the stage_2 length as its fade duration.
                disableAnimationButtons(animPanelBtnList);
                StartCoroutine(ATLASV551_Stage2_FadeOut(ATLASV551_Root, animat["stage_2"].length/3f));
            } else if (matInt_1 >= 1.0f && rocket_anim2_out == true && resetRocketAnim == false) {
                // Normal reverse. It waits one more duration before updating the flags.
                Debug.Log("%%%%%%%%%  AAAAAAAAAA");
                matInt_1 = 1.0f;
                yield return new WaitForSeconds(duration);
                rocket_anim3_out = false;
                rocket_anim1_available = false;
                rocket_anim2_available = true;
                rocket_anim3_available = true;
                rocket_anim4_available = false;
                rocket_anim3_out = false;
                // ReverseCustomAnim is still true at this point, so the timer and the rotation
                // both receive false. It is cleared only after they start.
                StartCoroutine(rocketAnimButtonResetTimer(4.4f, !ReverseCustomAnim));
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 4.166f, 30f, 20f, !ReverseCustomAnim));
                ReverseCustomAnim = false;
                clipIsPlaying = false;
            }
        } else {

            // The forward fade runs at the same 1.05 rate as the booster fade-out.
            while (matInt_1 > 0.01f) {
                matInt_1 -= (Time.deltaTime / duration * 1.05f);
                fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt_1);
                solid1A_mat.color = fadeOutColor;
                solid1B_mat.color = fadeOutColor;
                solid2A_mat.color = fadeOutColor;
                solid2B_mat.color = fadeOutColor;
                ringL_mat.color = fadeOutColor;
                ringR_mat.color = fadeOutColor;

                yield return null;
            }

            // The loop exits only at or below 0.01, so this block always follows the forward fade.
            if (matInt_1 <= 0.01f) {
                Debug.Log("%%%%%%%%% CCCCCCCCCCCCCCCCC");
                StartCoroutine(rocketAnimButtonResetTimer(4.5f, !ReverseCustomAnim));
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 4.33f, 20f, 30f, !ReverseCustomAnim));
                matInt_1 = 0f;
                // The parts are hidden first and then added to the ignore list, the reverse of the
                // order used when they are restored.
                fL.SetActive(false);                                      //hide all child parts, and add to ignore list for particle controller
                fR.SetActive(false);
                ringL.SetActive(false);
                ringR.SetActive(false);
                //add to ignore list
                addOncetoIgnoreChildrenList(fL.name);
                addOncetoIgnoreChildrenList(fR.name);
                addOncetoIgnoreChildrenList(ringL.name);
                addOncetoIgnoreChildrenList(ringR.name);
                // Only the third and fourth buttons stay available, and the stage counter moves to
                // 4.
                rocket_anim1_available = false;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                rocket_anim3_out = true;
                clipIsPlaying = false;
                Globals.Instance.currRocketStage = 4;
            }
        }
    }


}
