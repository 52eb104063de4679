/*
 * Three coroutines fade a rocket model's fairings or spent stage in or out over `duration`
 * seconds, then toggle child objects, the shared ignore-children list, the `rocket_anim*` flags
 * and `Globals.Instance.currRocketStage`. The shared `ReverseCustomAnim` flag picks the direction:
 * when true, the part is reactivated at alpha 0 and brought up to 1; when false, alpha drops from
 * 1 until it is at or below 0.01 and the part is hidden. Each fade advances once per frame through
 * `yield return null`, so these methods must be run with `StartCoroutine`. When a reverse finishes
 * with `resetRocketAnim` set, the coroutine plays the earlier clip backward and starts the earlier
 * stage's fade, so Stage 5 chains into Stage 4, which chains into `PXL_Stage3_FadeOut`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class S3D_buildlist : MonoBehaviour {

    //////////// *** PXL ***
    //***** STAGE 4 FADEOUT *****

    /// <summary>
    ///    **** PXL ANIMATION ****
    /// </summary>
    public IEnumerator PXL_Stage4_FadeOut(GameObject go, float duration)
    {
        //** MATERIAL ** This line accesses the materials of the model
        GameObject fL = go.transform.FindChild ("fairing_left").gameObject;
        // Both material slots of each fairing are faded with one colour, so each renderer needs at
        // least two materials or indexing `[1]` throws.
        GameObject fR = go.transform.FindChild ("fairing_right").gameObject;
        Material fL_stage3A_mat = fL.GetComponent<MeshRenderer> ().materials [0];
        Material fL_stage3B_mat = fL.GetComponent<MeshRenderer> ().materials [1];
        Material fR_stage3A_mat = fR.GetComponent<MeshRenderer> ().materials [0];
        Material fR_stage3B_mat = fR.GetComponent<MeshRenderer> ().materials [1];
        // Current alpha of the faded materials; its start value depends on the direction chosen
        // below.
        float matInt_1;
            
        //** CONDITIONAL STATEMENT ** checks if rocket planning on reversing
        if (ReverseCustomAnim) {
            // Reversing brings the fairings back as active objects at alpha 0 and clears their
            // names from the ignore list, undoing what the forward path does once the fade ends.
            fL.SetActive (true);
            fR.SetActive (true);
            removeAllfromIgnoreChildrenList(fL.name);
            removeAllfromIgnoreChildrenList(fR.name);
            matInt_1 = 0f;
        } else {
            matInt_1 = 1f;
        }
        ;
        
        //** EXECUTING FADE OUT**
        if (ReverseCustomAnim) {

            float rotationTime = 3f;
            // In reverse, the 3 s button timer and rotation run alongside the fade-in instead of
            // after it, and `!ReverseCustomAnim` is false here because the flag is still set.
            StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !ReverseCustomAnim));
            // Rotates from 40 to 28, the mirror of the forward path's 28 to 40, so a forward then
            // reverse leaves the model at its starting angle.
            StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 40,28, !ReverseCustomAnim));
            // matInt_1 counts up from 0 by Time.deltaTime / duration per frame, so the alpha
            // reaches 1 after duration seconds.
            while (matInt_1 < 1f) {
                // Each frame adds its share of `duration`. For example, with `duration` 2 at 60
                // fps the step is about 0.0083, so about 120 frames pass, and the last step can
                // carry alpha slightly past 1.
                matInt_1 += Time.deltaTime / duration;
                // RGB stays at 0.64 grey; only alpha changes.
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                fL_stage3A_mat.color = fadeOutColor;
                fL_stage3B_mat.color = fadeOutColor;
                fR_stage3A_mat.color = fadeOutColor;
                fR_stage3B_mat.color = fadeOutColor;


                yield return null;
            }
            ;
            // The loop exits only once alpha is at least 1, so the branch depends on
            // `rocket_anim2_out` and `resetRocketAnim`; if `rocket_anim2_out` is false, neither
            // branch runs and every flag keeps its value.
            if (matInt_1 >= 1f && rocket_anim2_out && !resetRocketAnim){

                matInt_1 = 1f;

                // Marks stage 3 as current and enables buttons 3 and 4. Clearing
                // `ReverseCustomAnim` makes the next call run forward.
                rocket_anim3_out = true;
                rocket_anim4_out = false;
                rocket_anim5_out = false;
                ReverseCustomAnim = false;
                clipIsPlaying = false;
                rocket_anim1_available = false;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                rocket_anim5_available = false;
                
                print ("FInsihed configuring buttons");
                Globals.Instance.currRocketStage = 3;

                

            }else if (matInt_1 >= 1f && rocket_anim2_out && resetRocketAnim){
                
                // The reset branch writes exact alpha 1 to all four materials and leaves
                // `ReverseCustomAnim` and `resetRocketAnim` true, so the chained
                // `PXL_Stage3_FadeOut` also takes its reverse path.
                matInt_1 = 1f;
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                fL_stage3A_mat.color = fadeOutColor;
                fL_stage3B_mat.color = fadeOutColor;
                fR_stage3A_mat.color = fadeOutColor;
                fR_stage3B_mat.color = fadeOutColor;
                
                rocket_anim3_out = true;
                rocket_anim4_out = false;
                rocket_anim5_out = false;
                resetRocketAnim = true;
                ReverseCustomAnim = true;
                clipIsPlaying = false;
                rocket_anim1_available = false;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                rocket_anim5_available = false;
                


                // Speed -3 plays `stage_2` backward at triple speed, and the fade below gets
                // `length/3` so it lasts as long as that playback; a 6 s clip gives a 2 s fade.
                animat ["stage_2"].speed = -3f;
                animat.Play ("stage_2");
                // Panel buttons are turned off while the chained rewind runs.
                disableAnimationButtons (animPanelBtnList);
                Debug.Log("#############  GGGGGGGG");
                StartCoroutine(PXL_Stage3_FadeOut(PXL_Root, animat["stage_2"].length/3));
                Globals.Instance.currRocketStage = 3;

                
            }
            

        } else {
            // The loop stops at 0.01, not 0, because fixed steps rarely land on 0 exactly. For
            // example, 0.015 minus a 0.01 step gives 0.005 and ends the loop.
            while (matInt_1 > 0.01f) {
                matInt_1 -= Time.deltaTime / duration;
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                fL_stage3A_mat.color = fadeOutColor;
                fL_stage3B_mat.color = fadeOutColor;
                fR_stage3A_mat.color = fadeOutColor;
                fR_stage3B_mat.color = fadeOutColor;
                yield return null;
            }
            ;
            // Always true after the loop; in the forward direction the rotation and button timer
            // start only once the fairings have fully faded.
            if (matInt_1 <= 0.01f) {	
                float rotationTime = 3f;
                
                StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !ReverseCustomAnim));
                // Rotates from 28 to 40 over 3 s, the angles the reverse path undoes.
                StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 28,40, !ReverseCustomAnim));
                matInt_1 = 0f;
                // Hidden fairings go onto the ignore list, and the reverse path removes them when
                // they reappear.
                fL.SetActive (false);
                fR.SetActive (false);
                addOncetoIgnoreChildrenList(fL.name);
                addOncetoIgnoreChildrenList(fR.name);
                
                // The stage 3 thruster leaves the ignore list here, and the Stage 5 reverse path
                // puts it back.
                removeAllfromIgnoreChildrenList("thruster_stage_03");
                go.transform.Find("stage_03").transform.Find("thruster_stage_03").gameObject.SetActive (true);
                go.transform.Find("stage_03").Find("thruster_stage_03").gameObject.SetActive (false); //despawn thruster trail
                
                
                // Stage 4 state: buttons 1, 3 and 4 are enabled, button 2 is disabled, and
                // `currRocketStage` becomes 4.
                rocket_anim3_out = true;
                rocket_anim1_available = true;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                Globals.Instance.currRocketStage = 4;
            }
        }



        

    }


    //***** STAGE 5 FADEOUT *****

    /// <summary>
    ///    **** PXL ANIMATION ****
    /// </summary>
    public IEnumerator PXL_Stage5_FadeOut(GameObject go, float duration)
    {
        //** MATERIAL ** This line accesses the materials of the model
        
        Debug.Log("PXL_Stage5_FadeOut  ReverseCustomAni-- ReverseCustomAnim: "+ ReverseCustomAnim);
        // The child named `stage_02` is the part faded here; it has a single material, read
        // through `.material`.
        GameObject stage_4 = go.transform.FindChild ("stage_02").gameObject;
        Material stage4_mat = stage_4.GetComponent<MeshRenderer> ().material;
        float matInt_1;
        //** CONDITIONAL STATEMENT ** checks if rocket planning on reversing
        if (ReverseCustomAnim) {
            // As in the fairing fade, reversing reactivates the part at alpha 0 and clears its
            // ignore entry.
            stage_4.SetActive (true);
            removeAllfromIgnoreChildrenList(stage_4.name);
            matInt_1 = 0f;
        } else {
            matInt_1 = 1f;
        };
        
        //** EXECUTING FADE OUT**
        if (ReverseCustomAnim) {
            float rotationTime = 3f;
            StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !ReverseCustomAnim));
            // Rotates from 50 to 40, undoing the forward path's 40 to 50.
            StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject,rotationTime, 50,40, !ReverseCustomAnim));
            // The stage 3 thruster that the forward path switched on is turned off and re-added to
            // the ignore list.
            go.transform.FindChild ("stage_03").transform.Find ("thruster_stage_03").gameObject.SetActive (false); 
            addOncetoIgnoreChildrenList("thruster_stage_03");
            // Same per-frame ramp as the fairing fade: it adds `deltaTime/duration` each frame
            // until alpha reaches 1.
            while (matInt_1 < 1) {
                matInt_1 += Time.deltaTime / duration;
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                stage4_mat.color = fadeOutColor;
                yield return null;
            }
            ;
            Debug.Log("AAA");

            // With `resetRocketAnim` set, the stage returns and the rewind continues into stage 4;
            // without it, the next branch stops at stage 4 and re-enables its thruster.
            if (matInt_1 >= 1 && rocket_anim5_out && resetRocketAnim){
                Debug.Log("BBB");

                // `GradientAlphaKey(alpha, time)`: fully opaque until 70.9% of particle lifetime,
                // then fading to 0 at the end.
                var stGrAlpha = new GradientAlphaKey[2];
                stGrAlpha [0] = new GradientAlphaKey (1f, 0.709f);
                stGrAlpha [1] = new GradientAlphaKey (0f, 1f);
                // Sets that alpha curve on the `stage_02` thruster's particle system before the
                // reset continues.
                setSingleParticleSystemAlphaColorKeys (go.transform.FindChild ("stage_02").transform.Find ("thruster_stage_02").gameObject, stGrAlpha);
                
                
                matInt_1 = 1f;
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                stage4_mat.color = fadeOutColor;
                rocket_anim3_out = true;
                rocket_anim4_out = true;
                rocket_anim5_out = false;
                resetRocketAnim = true;
                ReverseCustomAnim = true;
                clipIsPlaying = false;
                // Plays `stage_4` backward at triple speed and starts `PXL_Stage4_FadeOut` with a
                // third of the clip length. Because `ReverseCustomAnim` and `resetRocketAnim` stay
                // true, that call also rewinds, and it chains further if `rocket_anim2_out` holds
                // there.
                animat ["stage_4"].speed = -3f;
                animat.Play ("stage_4");
                disableAnimationButtons (animPanelBtnList);
                StartCoroutine(PXL_Stage4_FadeOut(PXL_Root, animat["stage_4"].length/3));
                
                
            }else if (matInt_1 >= 1 && rocket_anim5_out && !resetRocketAnim){
                
                // Without a reset, the rewind ends here: stage 4 state is restored and its
                // thruster reappears.
                Debug.Log("CCC");
                matInt_1 = 1f;
                rocket_anim3_out = true;
                rocket_anim4_out = true;
                rocket_anim5_out = false;
                
                ReverseCustomAnim = false;
                rocket_anim1_available = true;
                rocket_anim2_available = false;
                rocket_anim3_available = true;
                rocket_anim4_available = true;
                
                // Same alpha curve as the reset branch, but this branch also switches the thruster
                // on and removes it from the ignore list.
                var stGrAlpha = new GradientAlphaKey[2];
                stGrAlpha [0] = new GradientAlphaKey (1f, 0.709f);
                stGrAlpha [1] = new GradientAlphaKey (0f, 1f);
                setSingleParticleSystemAlphaColorKeys (go.transform.FindChild ("stage_02").transform.Find ("thruster_stage_02").gameObject, stGrAlpha);
                go.transform.FindChild ("stage_02").transform.Find ("thruster_stage_02").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_stage_02");
                clipIsPlaying = false;
                
            }
            
            
        } else {
            Debug.Log ("DDD");
            // The thruster particles fade over 40% of `duration`, so with `duration` 5 they are
            // gone after 2 s while the body is still fading.
            float fadeSpeedFactor = 0.4f;
            StartCoroutine (fadeSingleParticleSystem (go.transform.Find ("stage_02").Find ("thruster_stage_02").gameObject, 1f, 0f, (duration * fadeSpeedFactor)));
            while (matInt_1 > 0.01f) {
                // The 1.05 factor shortens the fade slightly. With `duration` 5 the rate is 0.21
                // per second, so alpha reaches 0.01 after about 4.7 s.
                matInt_1 -= Time.deltaTime / duration * 1.05f;
                Color fadeOutColor = new Color (0.64f, 0.64f, 0.64f, matInt_1);
                stage4_mat.color = fadeOutColor;
                yield return null;
            }
            ;
            // Once the body is invisible, the 3 s rotation and button timer start, and the
            // thrusters are swapped.
            if (matInt_1 <= 0.01f) {
                float rotationTime = 3f;
                StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !resetRocketAnim));
                
                // Rotates from 40 to 50, the angles the reverse path undoes.
                StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 40,50, !ReverseCustomAnim));
                matInt_1 = 0f;
                // The `stage_02` thruster is switched off and ignored while the stage 3 thruster
                // is switched on and no longer ignored, so only the upper stage appears to fire.
                go.transform.Find ("stage_02").transform.Find ("thruster_stage_02").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_stage_02");
                go.transform.Find ("stage_03").transform.Find ("thruster_stage_03").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_stage_03");
                // The spent stage is hidden and added to the ignore list; the reverse path
                // reactivates it and removes the entry.
                stage_4.SetActive (false);
                addOncetoIgnoreChildrenList(stage_4.name);
                
                // Stage 5 state: only buttons 1 and 5 are enabled, and `currRocketStage` becomes
                // 4.
                rocket_anim5_out = true;
                rocket_anim1_available = true;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = false;
                rocket_anim5_available = true;
                Globals.Instance.currRocketStage = 4;
            }
        }
        
    }


    //**** ATLASV401


    //***** STAGE 2 FADEOUT *****

    /// <summary>
    ///    **** ATLASV401 ANIMATION ****
    /// </summary>
    public IEnumerator ATLASV401_Stage2_FadeOut(GameObject go, float duration)
    {
        //** MATERIAL ** This line accesses the materials of the model
        GameObject stage_1 = go.transform.Find ("_root").Find ("1st_stage").gameObject;
        Material stage1A_mat = stage_1.GetComponent<MeshRenderer> ().materials [0];
        Material stage1B_mat = stage_1.GetComponent<MeshRenderer> ().materials [1];
        float matInt_1;
        Debug.Log("ATLASV401_Stage2_FadeOut -- ReverseCustomAnim: "+ ReverseCustomAnim);
        //** CONDITIONAL STATEMENT ** checks if rocket planning on reversing
        if (ReverseCustomAnim) {
            // Reverse reactivates the first stage at alpha 0 and clears its ignore entry.
            stage_1.SetActive (true);
            removeAllfromIgnoreChildrenList(stage_1.name);
            matInt_1 = 0f;
        }else{
            matInt_1 = 1f;
        };
        
        //** EXECUTING FADE OUT**
        if (ReverseCustomAnim) {

            // The upper-stage thruster is turned off and ignored while the first stage returns.
            go.transform.Find ("_root").Find ("2nd_stage_centaur").Find ("Centaur Thruster_Atlas401").gameObject.SetActive (false);
            addOncetoIgnoreChildrenList ("Centaur Thruster_Atlas401");
            while (matInt_1 < 1) {
                matInt_1 += Time.deltaTime/duration;
                // This model uses 0.8 grey instead of 0.64; only alpha is animated.
                Color fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt_1);
                stage1A_mat.color = fadeOutColor;
                stage1B_mat.color = fadeOutColor;
                yield return null;
            }
            ;
            // Full alpha at the start of particle lifetime, falling to 0 at 96.5%. It is applied
            // to both liquid thrusters after every reverse fade, whichever branch follows.
            var stGrAlpha = new GradientAlphaKey[2];
            stGrAlpha [0] = new GradientAlphaKey (1f, 0f);
            stGrAlpha [1] = new GradientAlphaKey (0f, 0.965f);
            setSingleParticleSystemAlphaColorKeys (stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_01 Thruster").gameObject, stGrAlpha); //**SETS THE PARTICLES ALPHA KEYS
            setSingleParticleSystemAlphaColorKeys (stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_02 Thruster").gameObject, stGrAlpha); //**SETS THE PARTICLES ALPHA KEYS
            
            
                
            // The reset branch rewinds to stage 1 with a shorter rotation and no button timer; the
            // other branch returns to stage 2 with the upper-stage thruster firing.
            if (matInt_1 >= 1f && rocket_anim2_out && resetRocketAnim){
                
                matInt_1 = 1f;
                Color fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt_1);
                stage1A_mat.color = fadeOutColor;
                stage1B_mat.color = fadeOutColor;
                
                // After a 0.5 s pause the model rotates from 20 to 10 over 90% of `duration`,
                // undoing the forward path's 10 to 20.
                yield return new WaitForSeconds(.5f);
                StartCoroutine (rotateRocketModelAboutLocalY (go, 0.9f*duration, 20,10, !ReverseCustomAnim));
                rocket_anim1_out = true;
                rocket_anim1_available = true;//** REVERSE
                rocket_anim2_available = true;
                rocket_anim3_available = false;
                rocket_anim2_out = false;
                // Waits a fifth of `duration` (0.6 s when `duration` is 3) before starting the
                // first-stage particle coroutine.
                yield return new WaitForSeconds(duration*0.2f);
                
                StartCoroutine (ATLASV401_Stage1ParticleControlREV (go, 3f));
                
                // Each fan gets 0.78 and 0.349 over 0.3 s, the opposite order from the forward
                // branch's 0.349 then 0.78.
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_1").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_2").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_3").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_4").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_5").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_6").gameObject, 0.78f, 0.349f, 0.3f, true));
                
                // The fans are put on the ignore list while their fade coroutines are still
                // running.
                addOncetoIgnoreChildrenList("thruster_fan_1");                
                stage_1.transform.Find ("thruster_fan_2").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_fan_2");                
                stage_1.transform.Find ("thruster_fan_3").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_fan_3");                
                stage_1.transform.Find ("thruster_fan_4").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_fan_4");                
                stage_1.transform.Find ("thruster_fan_5").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_fan_5");                
                stage_1.transform.Find ("thruster_fan_6").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("thruster_fan_6");                
            
                // Clearing `ReverseCustomAnim` makes the next call run forward from stage 1.
                ReverseCustomAnim = false;
                clipIsPlaying = false;
                Globals.Instance.currRocketStage = 1;
                
                
            }else if (matInt_1 >= 1f && rocket_anim2_out && !resetRocketAnim){
                
                // Reverse without a reset restores the first stage at full alpha and brings its
                // effects back.
                matInt_1 = 1f;
                Color fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt_1);
                stage1A_mat.color = fadeOutColor;
                stage1B_mat.color = fadeOutColor;
                
                // After a 1.5 s pause, the 3 s button timer and the rotation from 20 to 10 start
                // together.
                yield return new WaitForSeconds(1.5f);

                StartCoroutine (rocketAnimButtonResetTimer (3, !ReverseCustomAnim));
                StartCoroutine (rotateRocketModelAboutLocalY (go, 3, 20,10, !ReverseCustomAnim));
                rocket_anim1_out = true;
                rocket_anim1_available = true;//** REVERSE
                rocket_anim2_available = true;
                rocket_anim3_available = false;
                rocket_anim2_out = false;
                // A 3.1 s wait outlasts the 3 s rotation, so the upper-stage thruster and fans
                // return only after the model has turned.
                yield return new WaitForSeconds(3.1f);
                go.transform.Find ("_root").Find ("2nd_stage_centaur").Find ("Centaur Thruster_Atlas401").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("Centaur Thruster_Atlas401");

                // Fans get the same fade call as the reset branch; 0.3 s later, the fade's length,
                // they are switched on and removed from the ignore list.
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_1").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_2").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_3").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_4").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_5").gameObject, 0.78f, 0.349f, 0.3f, true));
                StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_6").gameObject, 0.78f, 0.349f, 0.3f, true));
                
                yield return new WaitForSeconds(0.3f);
                stage_1.transform.Find ("thruster_fan_1").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_1");                
                stage_1.transform.Find ("thruster_fan_2").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_2");                
                stage_1.transform.Find ("thruster_fan_3").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_3");                
                stage_1.transform.Find ("thruster_fan_4").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_4");                
                stage_1.transform.Find ("thruster_fan_5").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_5");                
                stage_1.transform.Find ("thruster_fan_6").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList("thruster_fan_6");
                
                // Both liquid thrusters leave the ignore list and are reactivated, so the first
                // stage appears to fire again.
                removeAllfromIgnoreChildrenList("liquid_01 Thruster");                
                removeAllfromIgnoreChildrenList("liquid_02 Thruster");
                
                stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_01 Thruster").gameObject.SetActive (true);
                stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_02 Thruster").gameObject.SetActive (true);
                ReverseCustomAnim = false;
                // The forward branch sets `rocketStage1Complete`, and it is cleared here.
                rocketStage1Complete = false;
                clipIsPlaying = false;

                
            }
            
        } else {
            Debug.Log("###### ATLASV401_Stage2_FadeOut  --  Fwd simple AAA");
            // The thrusters fade over half of `duration` and the fans over 70% of that; with
            // `duration` 4 this gives 2 s and 1.4 s.
            float fadeTime = duration*0.5f;
            StartCoroutine (fadeSingleParticleSystem (stage_1.transform.Find ("Liquid Thrusters_Atlas401").Find ("liquid_01 Thruster").gameObject, 1f, 0f, fadeTime));
            StartCoroutine (fadeSingleParticleSystem (stage_1.transform.Find ("Liquid Thrusters_Atlas401").Find ("liquid_02 Thruster").gameObject, 1f, 0f, fadeTime));

            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_1").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_2").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_3").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_4").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_5").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            StartCoroutine (fadeFans (stage_1.transform.Find ("thruster_fan_6").gameObject, 0.349f, 0.78f, 0.7f * fadeTime, true));
            
            while (matInt_1 > 0.01f) {
                // The 1.05 factor makes the body fade finish slightly before `duration`, as in the
                // Stage 5 fade.
                matInt_1 -= Time.deltaTime / duration * 1.05f;
                Color fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt_1);
                stage1A_mat.color = fadeOutColor;
                stage1B_mat.color = fadeOutColor;
                yield return null;
            }
            ;
            if (matInt_1 <= 0.01f) {
                
                matInt_1 = 0f;
                // The stage is hidden, and its nested liquid thrusters are switched off and
                // ignored on their own as well.
                stage_1.SetActive(false);
                addOncetoIgnoreChildrenList(stage_1.name);
                stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_01 Thruster").gameObject.SetActive (false);
                stage_1.transform.Find ("Liquid Thrusters_Atlas401").transform.Find ("liquid_02 Thruster").gameObject.SetActive (false);
                addOncetoIgnoreChildrenList("liquid_01 Thruster");
                addOncetoIgnoreChildrenList("liquid_02 Thruster");
                // A 4 s button timer and rotation from 10 to 20 start together; the reverse paths
                // rotate back from 20 to 10.
                StartCoroutine (rocketAnimButtonResetTimer (4, !ReverseCustomAnim));
                StartCoroutine (rotateRocketModelAboutLocalY (go, 4, 10,20, !ReverseCustomAnim));
                // The upper-stage thruster is shown and leaves the ignore list as the first stage
                // disappears.
                go.transform.Find ("_root").Find ("2nd_stage_centaur").Find ("Centaur Thruster_Atlas401").gameObject.SetActive (true);
                removeAllfromIgnoreChildrenList ("Centaur Thruster_Atlas401");
                // Stage 2 state: button 1 is off, buttons 2 and 3 are on, and
                // `rocketStage1Complete` is set for the reverse paths to clear.
                rocketStage1Complete = true;
                rocket_anim1_available = false;
                rocket_anim2_out = true;
                rocket_anim2_available = true;
                rocket_anim3_available = true;
                // Fans stay active 0.3 s after the stage body is hidden, and are then ignored and
                // switched off.
                yield return new WaitForSeconds(0.3f);
                
                addOncetoIgnoreChildrenList("thruster_fan_1");                
                addOncetoIgnoreChildrenList("thruster_fan_2");                
                addOncetoIgnoreChildrenList("thruster_fan_3");                
                addOncetoIgnoreChildrenList("thruster_fan_4");                
                addOncetoIgnoreChildrenList("thruster_fan_5");                
                addOncetoIgnoreChildrenList("thruster_fan_6");                
                
                stage_1.transform.Find ("thruster_fan_1").gameObject.SetActive (false);
                stage_1.transform.Find ("thruster_fan_2").gameObject.SetActive (false);
                stage_1.transform.Find ("thruster_fan_3").gameObject.SetActive (false);
                stage_1.transform.Find ("thruster_fan_4").gameObject.SetActive (false);
                stage_1.transform.Find ("thruster_fan_5").gameObject.SetActive (false);
                stage_1.transform.Find ("thruster_fan_6").gameObject.SetActive (false);
                // `currRocketStage` is set to 3 once the first stage has separated.
                Globals.Instance.currRocketStage = 3;
                
            }
        }
        
    }

}
