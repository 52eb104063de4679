/*
 * Runs the Delta II Heavy launch as timed coroutines on this shared component: stage 1 from the
 * pad to liftoff, its reverse back to the pad, the stage 2 ignition, and the stage 2 booster fade
 * in either direction. Each step finds scene children by fixed Transform.Find paths and switches
 * them on or off. It mostly pairs each activation with removeAllfromIgnoreChildrenList and each
 * deactivation with addOncetoIgnoreChildrenList on the same name. Progress is shared through the
 * rocket_anim*_out and rocket_anim*_available flags, ReverseCustomAnim, resetRocketAnim,
 * PreviousCustomBtn and Globals.Instance.currRocketStage, which these coroutines both read and
 * set. The stage 2 trigger fades the initial thrusters that DIIH_Stage1ParticleControlFWD lights.
 * A reset reverse in DIIH_Stage2_FadeOut chains into DIIH_Stage1ParticleControlREV, which finishes
 * with resetDeltaIIHeavyStage1ParticleFades.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class S3D_buildlist : MonoBehaviour {
	
    /// <summary>
    /// Stage 2 ignition, timed entirely from the length of the "stage_2" clip. It fades out the
    /// initial thrusters, lights the poofy thrusters of boosters 04 to 06, and plays the clip. It
    /// then lights those boosters' own thrusters and fades everything down. The go and duration
    /// parameters are not read; every object is reached through DII_Heavy_Root.
    /// </summary>
    public IEnumerator DIIH_stage2_trigger_FWD (GameObject go, float duration)
    {
        Debug.Log("*** DIIH_stage2_trigger ***");

        // A third of the clip length sets the lead-in before the clip plays. For a 6 s clip,
        // timing is 2 s: the initial thrusters fade over 2 s, the poofy thrusters appear after
        // 1.333 s, and the clip starts at 2 s. The fourteen fades below are started without being
        // awaited, so they all run in parallel with the rest of this method.
        float timing = animat["stage_2"].length / 3f;

        //-STAGE1
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)" ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)" ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)" ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)" ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)" ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (center)"   ).gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)" ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (center)"   ).Find("Thruster Smoke").gameObject, 1f, 0f, timing) );

		disableAnimationButtons(animPanelBtnList);

        //-STAGE2
        yield return new WaitForSeconds(2f*timing/3f);

        // Reached two thirds of the way through the initial-thruster fade, so the booster puffs
        // overlap its last third. Each name is taken off the ignore-children list just before its
        // object is switched on.
        removeAllfromIgnoreChildrenList("Poofy Thruster (solid_04)");
        removeAllfromIgnoreChildrenList("Poofy Thruster (solid_05)");
        removeAllfromIgnoreChildrenList("Poofy Thruster (solid_06)");

        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive(true);

        // The smoke child of each poofy thruster is switched on in addition to the thruster
        // itself.
        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").Find("Thruster Smoke").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").Find("Thruster Smoke").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").Find("Thruster Smoke").gameObject.SetActive(true);
        // Every thruster has a child named "Thruster Smoke", so this name is removed once, after
        // all three smoke objects are on.
        removeAllfromIgnoreChildrenList("Thruster Smoke");

        // Completes the lead-in: 2*timing/3 plus timing/3 equals timing, which is when the
        // initial-thruster fade ends.
        yield return new WaitForSeconds(timing/3f);

        rocket_anim1b_available = true;

		// Globals keeps the clip length and name for use outside this component. clipIsPlaying
		// marks that a clip is now running.
		Globals.Instance.currClipLength = animat["stage_2"].length;

		Globals.Instance.currAnimClip = "stage_2";
		clipIsPlaying = true;

        // The clip is rewound and played at half speed, so it runs over twice its length in real
        // time. The waits below are measured in clip lengths (0.2, 0.3 and 0.5, adding up to 1.0),
        // so they end halfway through playback.
        animat["stage_2"].time = 0.0f;
        animat["stage_2"].speed = 0.5f;
        animat.Play("stage_2");

        // For a 6 s clip this wait is 1.2 s of real time, which covers 10% of the clip at half
        // speed. Then the solid_04 to solid_06 thrusters light and rocketStage1Complete is set.
        yield return new WaitForSeconds(animat["stage_2"].length*0.2f);
        rocketStage1Complete = true;
        DII_Heavy_Root.transform.Find("stage_01").Find("solid_04").Find("Delta_solid_04 thruster").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("stage_01").Find("solid_05").Find("Delta_solid_05 thruster").gameObject.SetActive(true);
        DII_Heavy_Root.transform.Find("stage_01").Find("solid_06").Find("Delta_solid_06 thruster").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_solid_04 thruster");
        removeAllfromIgnoreChildrenList("Delta_solid_05 thruster");
        removeAllfromIgnoreChildrenList("Delta_solid_06 thruster");

        // A further 0.3 clip lengths pass before the fades start. For a 6 s clip, that is 3 s
        // after the clip began.
        yield return new WaitForSeconds(animat["stage_2"].length*0.3f);

        // Half the clip length; for a 6 s clip, the poofy thruster and smoke fades run for 3 s.
        float fadeTime = animat["stage_2"].length*0.5f;

        // These three calls and the six after them use the six-argument overloads with the values
        // shown. "white smoke thick", "white smoke" and the whole poofy thruster each get their
        // own value set.
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").Find("Thruster Smoke").Find("white smoke thick").gameObject, 1f, 0f,0f,0.45f, fadeTime) );
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").Find("Thruster Smoke").Find("white smoke thick").gameObject, 1f, 0f,0f,0.45f, fadeTime) );
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").Find("Thruster Smoke").Find("white smoke thick").gameObject, 1f, 0f,0f,0.45f, fadeTime) );

        StartCoroutine(fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").Find("Thruster Smoke" ).Find("white smoke").gameObject, 1f, 0.709f, 0f,1f, fadeTime) );
        StartCoroutine(fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").Find("Thruster Smoke" ).Find("white smoke").gameObject, 1f, 0.709f, 0f,1f, fadeTime) );
        StartCoroutine(fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").Find("Thruster Smoke" ).Find("white smoke").gameObject, 1f, 0.709f, 0f,1f, fadeTime) );

        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject, 1f, 0.7f, 0f,1f, fadeTime) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject, 1f, 0.7f, 0f,1f, fadeTime) );
        StartCoroutine(fadeParticleSystemChildren(DII_Heavy_Root.transform.Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject, 1f, 0.7f, 0f,1f, fadeTime) );


        // The booster thrusters fade over 0.8 clip lengths, longer than the final 0.5-length wait.
        // For a 6 s clip they fade over 4.8 s, while this coroutine ends 3 s later, so the fade
        // outlives the coroutine.
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("stage_01").Find("solid_04").Find("Delta_solid_04 thruster").gameObject, 1f, 0f, animat["stage_2"].length*0.8f ) );
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("stage_01").Find("solid_05").Find("Delta_solid_05 thruster").gameObject, 1f, 0f, animat["stage_2"].length*0.8f ) );
        StartCoroutine( fadeSingleParticleSystem(DII_Heavy_Root.transform.Find("stage_01").Find("solid_06").Find("Delta_solid_06 thruster").gameObject, 1f, 0f, animat["stage_2"].length*0.8f ) );
        
        // The liquid thruster comes on as the solids start to fade. DIIH_Stage2_FadeOut switches
        // it off again when running in reverse.
        DII_Heavy_Root.transform.Find("stage_01").Find("Delta_Liquid Thruster").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_Liquid Thruster");
        
        // Nothing runs after this wait. It only extends how long this coroutine lasts.
        yield return new WaitForSeconds(animat["stage_2"].length*0.50f);
    }


    /// <summary>
    /// Fades the six pad boosters (solid 01 to 03 and 07 to 09) in or out by material alpha.
    /// ReverseCustomAnim picks the direction. Forward, it hides those boosters, starts
    /// DIIH_Stage2b_FadeOut and moves to stage 2. Reverse, it brings them back, resets the
    /// initial-thruster flags and particle alpha curves, and with resetRocketAnim set continues
    /// into DIIH_Stage1ParticleControlREV. duration is the fade time in seconds.
    /// </summary>
    public IEnumerator DIIH_Stage2_FadeOut (GameObject go, float duration)
    {
        Debug.Log("----DIIH_Stage2_FadeOut");
        

        // go must directly hold "stage_01" and "Delta_Thruster". Its parent is the whole rocket
        // object, which is passed to the rotation and to the stage 1 reverse.
        GameObject stage_1 = go.transform.Find("stage_01").gameObject;
        GameObject solid_1 = stage_1.transform.Find("solid_01").gameObject;
        GameObject solid_2 = stage_1.transform.Find("solid_02").gameObject;
        GameObject solid_3 = stage_1.transform.Find("solid_03").gameObject;
        GameObject solid_4 = stage_1.transform.Find("solid_04").gameObject;
        GameObject solid_5 = stage_1.transform.Find("solid_05").gameObject;
        GameObject solid_6 = stage_1.transform.Find("solid_06").gameObject;
        GameObject solid_7 = stage_1.transform.Find("solid_07").gameObject;
        GameObject solid_8 = stage_1.transform.Find("solid_08").gameObject;
        GameObject solid_9 = stage_1.transform.Find("solid_09").gameObject;

        // Only the six pad boosters' materials are faded; solid_04 to solid_06 keep their colour.
        // Renderer.material gives each renderer its own material instance, so setting its colour
        // affects only that booster.
        Material solid1_mat = solid_1.GetComponent<MeshRenderer>().material;
        Material solid2_mat = solid_2.GetComponent<MeshRenderer>().material;
        Material solid3_mat = solid_3.GetComponent<MeshRenderer>().material;
        Material solid7_mat = solid_7.GetComponent<MeshRenderer>().material;
        Material solid8_mat = solid_8.GetComponent<MeshRenderer>().material;
        Material solid9_mat = solid_9.GetComponent<MeshRenderer>().material;
        
        GameObject DIIH_nextStage_btn = animPanelBtnList.Find("btn_Next Stage").gameObject;       
        GameObject DIIH_previousStage_btn = animPanelBtnList.Find("btn_Previous Stage").gameObject;       

        float matInt;
        // Reverse fades in: all nine solids are shown again and alpha starts at 0. Forward fades
        // out from alpha 1. The liquid thruster lit by the stage 2 trigger is switched off for the
        // way back.
        if(ReverseCustomAnim)
        {
            removeAllfromIgnoreChildrenList("solid_01");
            removeAllfromIgnoreChildrenList("solid_02");
            removeAllfromIgnoreChildrenList("solid_03");
            removeAllfromIgnoreChildrenList("solid_04");
            removeAllfromIgnoreChildrenList("solid_05");
            removeAllfromIgnoreChildrenList("solid_06");
            removeAllfromIgnoreChildrenList("solid_07");
            removeAllfromIgnoreChildrenList("solid_08");
            removeAllfromIgnoreChildrenList("solid_09");

            solid_1.SetActive(true);
            solid_2.SetActive(true);
            solid_3.SetActive(true);
            solid_4.SetActive(true);
            solid_5.SetActive(true);
            solid_6.SetActive(true);
            solid_7.SetActive(true);
            solid_8.SetActive(true);
            solid_9.SetActive(true);

            stage_1.transform.Find("Delta_Liquid Thruster").gameObject.SetActive(false);
            addOncetoIgnoreChildrenList("Delta_Liquid Thruster");
            matInt = 0f;
        }
        else
            matInt = 1f;

        if(ReverseCustomAnim)
        {
            // Reset path: the fade is combined with a rotation of the whole rocket, and afterwards
            // the state is set back to stage 1 unconditionally.
            if(resetRocketAnim)
            {
                Debug.Log("resetRocketAnim -- remove rocketAnimButtonResetTimer call.");
                // Inside this branch ReverseCustomAnim is true, so the last argument is false. The
                // rotation runs for 80% of the fade; for duration 1 s, that is 0.8 s.
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, duration*0.8f, 20f, 10f, !ReverseCustomAnim));
                // Each frame adds deltaTime/duration, so alpha reaches 1 after duration seconds.
                while(matInt < 1f)
                {
                    matInt += Time.deltaTime/duration;

                    // Only alpha changes; the colour stays a fixed 0.8 grey on every booster.
                    Color fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);

                    solid1_mat.color = fadeOutColor;
                    solid2_mat.color = fadeOutColor;
                    solid3_mat.color = fadeOutColor;
                    solid7_mat.color = fadeOutColor;
                    solid8_mat.color = fadeOutColor;
                    solid9_mat.color = fadeOutColor;
                    yield return null;
                }

                // The loop exits only once matInt reaches 1, so this block runs every time the
                // loop ends.
                if(matInt >= 1f)
                {
                    Debug.Log("----DIIH_Stage2_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);

                    matInt = 1f;
                    // Flag state for stage 1: stage 2 is no longer out, stage 1 and 2 may be run,
                    // and stage 3 may not.
                    rocket_anim2_out = false;
                    ReverseCustomAnim = false;
                    rocket_anim1_available = true;
                    rocket_anim2_available = true;
                    rocket_anim3_available = false;
        
                    // The initial thrusters faded by the stage 2 trigger are switched back on.
                    // Their alpha curves are restored further down in this method.
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (center)" ).gameObject.SetActive(true);
                    rocketStage1Complete = false;
                    Globals.Instance.currRocketStage = 1;

                }
            }
            else
            {
                // Same 0-to-1 fade as the reset path, but without rotating the rocket.
                while(matInt < 1f)
                {
                    matInt += Time.deltaTime/duration;

                    Color fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);

                    solid1_mat.color = fadeOutColor;
                    solid2_mat.color = fadeOutColor;
                    solid3_mat.color = fadeOutColor;
                    solid7_mat.color = fadeOutColor;
                    solid8_mat.color = fadeOutColor;
                    solid9_mat.color = fadeOutColor;
                    yield return null;
                }

                // Without a reset, the flags and thrusters are restored only if stage 1 is out and
                // PreviousCustomBtn is clear. Otherwise they are left as they were. Unlike the
                // reset path, currRocketStage is not changed here.
                if(matInt >= 1f && rocket_anim1_out && !PreviousCustomBtn)
                {
                    Debug.Log("----DIIH_Stage2_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);

                    matInt = 1f;
                    rocket_anim2_out = false;
                    rocket_anim1_available = true;
                    rocket_anim2_available = true;
                    rocket_anim3_available = false;
                    ReverseCustomAnim = false;

                    // Waits one more duration, so the initial thrusters reappear only after the
                    // fade plus a full extra duration.
                    yield return new WaitForSeconds(duration);
        
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)" ).gameObject.SetActive(true);
                    go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (center)" ).gameObject.SetActive(true);
                    rocketStage1Complete = false;
                }
            }
            
            Debug.Log("   ---   DIIH_Stage2_FadeOut  -- Reverse!  --  resetRocketAnim: " + resetRocketAnim);

            // Restores the initial thrusters' alpha keys to the values
            // resetDeltaIIHeavyStage1ParticleFades uses. "Orange Outer" stays opaque until 0.691
            // of each particle's lifetime and reaches 0 at 0.9.
            GradientAlphaKey[] deltaOOGrAlpha  = new GradientAlphaKey[3];
            deltaOOGrAlpha[0].alpha = 1f;
            deltaOOGrAlpha[0].time = 0f;
            deltaOOGrAlpha[1].alpha = 1f;
            deltaOOGrAlpha[1].time = 0.691f;
            deltaOOGrAlpha[2].alpha = 0f;
            deltaOOGrAlpha[2].time = 0.9f;

            GradientAlphaKey[] deltaFSGrAlpha  = new GradientAlphaKey[2];
            deltaFSGrAlpha[0].alpha = 1f;
            deltaFSGrAlpha[0].time = 0.015f;
            deltaFSGrAlpha[1].alpha = 0f;
            deltaFSGrAlpha[1].time = 0.897f;

            GradientAlphaKey[] deltaWSGrAlpha  = new GradientAlphaKey[2];
            deltaWSGrAlpha[0].alpha = 1f;
            deltaWSGrAlpha[0].time = 0.709f;
            deltaWSGrAlpha[1].alpha = 0f;
            deltaWSGrAlpha[1].time = 1f;


            // Only the six pad-booster thrusters are covered here; "Thruster (center)" keeps
            // whatever keys it has.
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_02)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_03)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_07)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_08)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)").Find("Orange Outer").gameObject, deltaOOGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)").Find("Thruster Smoke").Find("fire smoke").gameObject, deltaFSGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("Delta_Thruster").Find("Initial Thrusters").Find("Thruster (solid_09)").Find("Thruster Smoke").Find("white smoke").gameObject, deltaWSGrAlpha);




            // The stage 2 booster thrusters get a straight 1-to-0 ramp reaching 0 at 0.965 of
            // lifetime. They are then switched off until the stage 2 trigger lights them again.
            GradientAlphaKey[] deltaSTGrAlpha  = new GradientAlphaKey[2];
            deltaSTGrAlpha[0].alpha = 1f;
            deltaSTGrAlpha[0].time = 0f;
            deltaSTGrAlpha[1].alpha = 0f;
            deltaSTGrAlpha[1].time = 0.965f;

            setSingleParticleSystemAlphaColorKeys(go.transform.Find("stage_01").Find("solid_04").Find("Delta_solid_04 thruster").gameObject, deltaSTGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("stage_01").Find("solid_05").Find("Delta_solid_05 thruster").gameObject, deltaSTGrAlpha);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("stage_01").Find("solid_06").Find("Delta_solid_06 thruster").gameObject, deltaSTGrAlpha);

            go.transform.Find("stage_01").Find("solid_04").Find("Delta_solid_04 thruster").gameObject.SetActive(false);
            go.transform.Find("stage_01").Find("solid_05").Find("Delta_solid_05 thruster").gameObject.SetActive(false);
            go.transform.Find("stage_01").Find("solid_06").Find("Delta_solid_06 thruster").gameObject.SetActive(false);
            addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
            addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
            addOncetoIgnoreChildrenList("Delta_solid_06 thruster");


            // On the reset path nothing above clears resetRocketAnim, so it is still set here. It
            // is cleared before starting the stage 1 reverse. That reverse gets speedFactor 3, so
            // its 2.16 s wait becomes 0.72 s.
            if(resetRocketAnim)
            {
                resetRocketAnim = false;

                StartCoroutine(DIIH_Stage1ParticleControlREV (go.transform.parent.gameObject, 3f) );
            }
        }
        else
        {
            // Alpha falls at 1.05/duration per second and stops at 0.01, not 0. For duration 2 s
            // the rate is 0.525 per second, and alpha goes from 1 to 0.01 in about 1.89 s.
            while(matInt > 0.01f)
            {
                matInt -= Time.deltaTime/duration*1.05f;

                Color fadeOutColor = new Color(0.8f, 0.8f, 0.8f, matInt);
                
                solid1_mat.color = fadeOutColor;
                solid2_mat.color = fadeOutColor;
                solid3_mat.color = fadeOutColor;
                solid7_mat.color = fadeOutColor;
                solid8_mat.color = fadeOutColor;
                solid9_mat.color = fadeOutColor;
                yield return null;
            }

            // The loop exits only once matInt is 0.01 or lower, so this block runs every time it
            // ends.
            if(matInt <= 0.01f)
            {
                Debug.Log("----DIIH_Stage2_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);

                // DIIH_Stage2b_FadeOut is started, not awaited, in the same frame the pad boosters
                // are hidden.
                StartCoroutine(DIIH_Stage2b_FadeOut (go, 1f) );

                // solid_04 to solid_06 stay visible; only the six faded boosters are hidden.
                solid_1.SetActive(false);
                solid_2.SetActive(false);
                solid_3.SetActive(false);
                solid_7.SetActive(false);
                solid_8.SetActive(false);
                solid_9.SetActive(false);

                addOncetoIgnoreChildrenList("solid_01");
                addOncetoIgnoreChildrenList("solid_02");
                addOncetoIgnoreChildrenList("solid_03");
                addOncetoIgnoreChildrenList("solid_07");
                addOncetoIgnoreChildrenList("solid_08");
                addOncetoIgnoreChildrenList("solid_09");

                // Stage 2 is now out and stage 3 may be started.
                matInt = 0f;
                rocket_anim2_out = true;
                rocket_anim3_available = true;
                Globals.Instance.currRocketStage = 2;
            }
        }
    }

    // The Delta II Heavy's stage-1 exhaust: the initial thrusters under Delta_Thruster and the
    // thrusters of the six boosters that burn from the pad (04 to 06 light at stage 2).
    static readonly string[] DIIH_InitialThrusters = { "Thruster (solid_01)", "Thruster (solid_02)", "Thruster (solid_03)", "Thruster (solid_07)", "Thruster (solid_08)", "Thruster (solid_09)", "Thruster (center)" };
    /// <summary>
    /// Booster names used to build thruster names, as "Delta_" + name + " thruster". For example,
    /// "solid_01" becomes "Delta_solid_01 thruster" under stage_01/solid_01.
    /// </summary>
    static readonly string[] DIIH_PadBoosters = { "solid_01", "solid_02", "solid_03", "solid_07", "solid_08", "solid_09" };

    /// <summary>
    /// Stage 1 of the Delta II Heavy, as DII_Stage1ParticleControlFWD does it for the Delta II:
    /// smoke in the tunnel and at the gantry, the initial thrusters light, the gantry folds away and
    /// the pad boosters' thrusters light. The initial thrusters burn on until the stage 2 trigger
    /// fades them.
    /// </summary>
    public IEnumerator DIIH_Stage1ParticleControlFWD(GameObject go, float speedFactor)
    {
        // Starting state: tunnel fire, both colliders and the stage 2 Delta-K thruster are
        // switched off and ignored before any effect begins.
        go.transform.Find("Delta_Tunnel Smoke").Find("tunnel fire").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("tunnel fire");
        go.transform.Find("Delta_Gantry Collider").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Delta_Gantry Collider");
        go.transform.Find("Delta_Thruster Collider").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Delta_Thruster Collider");
        go.transform.Find("_root").Find("stage_02").Find("Delta-K thruster").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Delta-K thruster");

        Debug.Log("#########  DIIH_Stage1ParticleControlFWD");
        // Timeline from the call: tunnel smoke at 0 s, gantry smoke at 4.5 s, and fire with the
        // initial thrusters at 5.5 s. The gantry starts leaving at 7.66 s and is gone at 9.32 s.
        // The booster thrusters and stage flags follow at 9.72 s. speedFactor does not scale any
        // of this.
        go.transform.Find("Delta_Tunnel Smoke").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_Tunnel Smoke");
        yield return new WaitForSeconds(4.5f);
        go.transform.Find("Delta_Gantry Smoke").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_Gantry Smoke");

        yield return new WaitForSeconds(1.0f);
        go.transform.Find("Delta_Tunnel Smoke").Find("tunnel fire").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("tunnel fire");
        // These names are shared by the children of every initial thruster, so each is removed
        // once before the loop.
        removeAllfromIgnoreChildrenList("Delta_Thruster");
        removeAllfromIgnoreChildrenList("fire smoke");
        removeAllfromIgnoreChildrenList("white smoke");
        removeAllfromIgnoreChildrenList("Orange Outer");
        // Transform.Find also finds inactive children, so the thrusters can be looked up while
        // still switched off.
        Transform initialThrusters = go.transform.Find("_root").Find("Delta_Thruster").Find("Initial Thrusters");
        foreach (string thruster in DIIH_InitialThrusters)
        {
            removeAllfromIgnoreChildrenList(thruster);
            initialThrusters.Find(thruster).gameObject.SetActive(true);
            initialThrusters.Find(thruster).Find("Orange Outer").gameObject.SetActive(true);
            initialThrusters.Find(thruster).Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
            initialThrusters.Find(thruster).Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);
        }
        // The collider is moved while inactive. DIIH_Stage1ParticleControlREV puts it back at y =
        // -21.3.
        go.transform.Find("Delta_Thruster Collider").localPosition = new Vector3(0, -82f, 0);

        yield return new WaitForSeconds(2.16f);

        // The smoke, fire and gantry fades last 0.9 × 1.66 = 1.494 s. They end before the 1.66 s
        // wait, after which the gantry is switched off. The hose rotation and the 5-unit drop of
        // the gantry use the full 1.66 s.
        float gantryFadeTime = 1.66f;
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Delta_Gantry Smoke").gameObject, 1, 0, .9f * gantryFadeTime));
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Delta_Tunnel Smoke").gameObject, 1, 0, .9f * gantryFadeTime));
        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("Delta_Tunnel Smoke").Find("tunnel fire").gameObject, 1, 0, .9f * gantryFadeTime));
        StartCoroutine(fadeChildren(go.transform.Find("Gantry_Messenger").gameObject, 1, 0, .9f * gantryFadeTime));
        StartCoroutine(rotateHoses(go.transform.Find("Gantry_Messenger").Find("hose_01").gameObject, gantryFadeTime, 60));
        StartCoroutine(moveRocket(go.transform.Find("Gantry_Messenger").gameObject, new Vector3(0, -5f, 0), gantryFadeTime));

        yield return new WaitForSeconds(gantryFadeTime);
        go.transform.Find("Gantry_Messenger").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Gantry_Messenger");
        // Both are started without being awaited: the button timer runs for 5.1 s and the model
        // rotates over 5 s.
        StartCoroutine(rocketAnimButtonResetTimer(5.1f, true));
        StartCoroutine(rotateRocketModelAboutLocalY(go, 5f, 0f, 10f, true));

        yield return new WaitForSeconds(0.4f);
        // The pad boosters' thrusters light 0.4 s after the gantry is gone.
        foreach (string booster in DIIH_PadBoosters)
        {
            go.transform.Find("_root").Find("stage_01").Find(booster).Find("Delta_" + booster + " thruster").gameObject.SetActive(true);
            removeAllfromIgnoreChildrenList("Delta_" + booster + " thruster");
        }

        Debug.Log("rocket_anim1_out = true;");
        // Stage 1 is out, stage 2 may now run, and stages 3 to 5 are closed.
        rocket_anim1_out = true;
        rocket_anim1_available = true;
        rocket_anim2_available = true;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        rocket_anim5_available = false;

        Globals.Instance.currRocketStage = 1;
    }

    /// <summary>
    /// Back to the pad from stage 1, as DII_Stage1ParticleControlREV does it for the Delta II:
    /// the exhaust goes out, the model turns back and the gantry returns. Every delay is divided
    /// by speedFactor.
    /// </summary>
    public IEnumerator DIIH_Stage1ParticleControlREV(GameObject go, float speedFactor)
    {
        Debug.Log("^%^%^%^%^%^%^% DIIH Particle Control REV  -- speedFactor: " + speedFactor);

        // The three flags that can route DIIH_Stage2_FadeOut into this method are cleared first.
        ReverseCustomAnim = false;
        PreviousCustomBtn = false;
        resetRocketAnim = false;

        // Everything lit in stage 1 is added to the ignore-children list and switched off at once,
        // with no fade.
        addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
        addOncetoIgnoreChildrenList("tunnel fire");
        addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
        addOncetoIgnoreChildrenList("Orange Outer");
        addOncetoIgnoreChildrenList("fire smoke");
        addOncetoIgnoreChildrenList("white smoke");
        go.transform.Find("Delta_Tunnel Smoke").gameObject.SetActive(false);
        go.transform.Find("Delta_Gantry Smoke").gameObject.SetActive(false);

        foreach (string booster in DIIH_PadBoosters)
        {
            addOncetoIgnoreChildrenList("Delta_" + booster + " thruster");
            go.transform.Find("_root").Find("stage_01").Find(booster).Find("Delta_" + booster + " thruster").gameObject.SetActive(false);
        }
        Transform initialThrusters = go.transform.Find("_root").Find("Delta_Thruster").Find("Initial Thrusters");
        foreach (string thruster in DIIH_InitialThrusters)
        {
            addOncetoIgnoreChildrenList(thruster);
            initialThrusters.Find(thruster).gameObject.SetActive(false);
        }

        // Every delay here is divided by speedFactor, so it must be positive; 0 makes each wait
        // infinite. At speedFactor 3, the button timer runs for 1.617 s and the rotation for 1.667
        // s.
        StartCoroutine(rocketAnimButtonResetTimer((4.85f / speedFactor), false));
        StartCoroutine(rotateRocketModelAboutLocalY(go, (5f / speedFactor), 10f, 0.3f, false));

        // The rocket is back on the pad: only stage 1 may be started, and currRocketStage is 0.
        rocket_anim1_out = false;
        rocket_anim1_available = true;
        rocket_anim2_available = false;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        Globals.Instance.currRocketStage = 0;

        yield return new WaitForSeconds(2.16f / speedFactor);

        // The gantry moves back up by the 5 units it dropped in stage 1. hose_01 is set straight
        // to a fixed rotation, not animated.
        StartCoroutine(moveRocket(go.transform.Find("Gantry_Messenger").gameObject, new Vector3(0f, 5f, 0f), (1f / speedFactor)));
        go.transform.Find("Gantry_Messenger").Find("hose_01").localRotation = Quaternion.Euler(new Vector3(0, 0, -60));

        // At speedFactor 3, the gantry reappears about 1.99 s after the call (0.72 s + 1.267 s).
        yield return new WaitForSeconds((3.8f / speedFactor));
        go.transform.Find("Gantry_Messenger").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Gantry_Messenger");

        // The gantry fade-in lasts 0.2 s whatever the speedFactor. The particle curves are reset
        // in the same frame, while the thrusters are off.
        StartCoroutine(fadeChildren(go.transform.Find("Gantry_Messenger").gameObject, 0f, 1f, 0.2f));
        resetDeltaIIHeavyStage1ParticleFades(go);

        yield return new WaitForSeconds((0.2f / speedFactor));
        // Puts the thruster collider back at its pad height, undoing the -82 set in stage 1.
        go.transform.Find("Delta_Thruster Collider").localPosition = new Vector3(0, -21.3f, 0);
    }

    /// <summary>
    /// Puts the Delta II Heavy's stage-1 exhaust back as it is on the pad, as
    /// resetDeltaIIStage1ParticleFades does for the Delta II: the initial thrusters off, and the
    /// smoke and flames with their full alpha curves for the next launch.
    /// </summary>
    public void resetDeltaIIHeavyStage1ParticleFades(GameObject go)
    {
        // GradientAlphaKey(alpha, time): "puffs" holds 1 until 0.709 of lifetime and reaches 0 at
        // the end, while "fading" ramps from 1 to 0 over the whole lifetime.
        GradientAlphaKey[] smokePuffsGradient = new GradientAlphaKey[2];
        smokePuffsGradient[0] = new GradientAlphaKey(1f, 0.709f);
        smokePuffsGradient[1] = new GradientAlphaKey(0f, 1f);
        GradientAlphaKey[] smokeFadingGradient = new GradientAlphaKey[2];
        smokeFadingGradient[0] = new GradientAlphaKey(1f, 0f);
        smokeFadingGradient[1] = new GradientAlphaKey(0f, 1f);
        // In the tunnel smoke, "white smoke" and "tunnel fire" get the puffs curve and "black
        // smoke" gets the linear fade.
        Transform DIIHTunnelSmoke = go.transform.Find("Delta_Tunnel Smoke");
        setSingleParticleSystemAlphaColorKeys(DIIHTunnelSmoke.Find("white smoke").gameObject, smokePuffsGradient);
        setSingleParticleSystemAlphaColorKeys(DIIHTunnelSmoke.Find("black smoke").gameObject, smokeFadingGradient);
        setSingleParticleSystemAlphaColorKeys(DIIHTunnelSmoke.Find("tunnel fire").gameObject, smokePuffsGradient);

        // The same three curves DIIH_Stage2_FadeOut sets on its reverse path. This loop also
        // covers "Thruster (center)".
        GradientAlphaKey[] thrusterGradient = new GradientAlphaKey[3];
        thrusterGradient[0] = new GradientAlphaKey(1f, 0f);
        thrusterGradient[1] = new GradientAlphaKey(1f, 0.691f);
        thrusterGradient[2] = new GradientAlphaKey(0f, 0.9f);
        GradientAlphaKey[] thrusterSmokeGradient = new GradientAlphaKey[2];
        thrusterSmokeGradient[0] = new GradientAlphaKey(1f, 0.015f);
        thrusterSmokeGradient[1] = new GradientAlphaKey(0f, 0.897f);
        GradientAlphaKey[] thrusterSmokeWhiteSubGradient = new GradientAlphaKey[2];
        thrusterSmokeWhiteSubGradient[0] = new GradientAlphaKey(1f, 0.709f);
        thrusterSmokeWhiteSubGradient[1] = new GradientAlphaKey(0f, 1f);

        // Shared sub-system names are added once, before the thrusters that contain them are
        // switched off.
        addOncetoIgnoreChildrenList("Orange Outer");
        addOncetoIgnoreChildrenList("fire smoke");
        addOncetoIgnoreChildrenList("white smoke");
        Transform initialThrusters = go.transform.Find("_root").Find("Delta_Thruster").Find("Initial Thrusters");
        foreach (string thruster in DIIH_InitialThrusters)
        {
            Transform t = initialThrusters.Find(thruster);
            // Each thruster is switched off before its curves are set, so it is ready but not
            // shown until stage 1 lights it again.
            t.gameObject.SetActive(false);
            setSingleParticleSystemAlphaColorKeys(t.Find("Orange Outer").gameObject, thrusterGradient);
            setSingleParticleSystemAlphaColorKeys(t.Find("Thruster Smoke").Find("fire smoke").gameObject, thrusterSmokeGradient);
            setSingleParticleSystemAlphaColorKeys(t.Find("Thruster Smoke").Find("white smoke").gameObject, thrusterSmokeWhiteSubGradient);
        }
    }
}
