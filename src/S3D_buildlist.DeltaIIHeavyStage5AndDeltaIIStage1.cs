/*
 * Runs two steps of the rocket model's staged animation as Unity coroutines, and resets the first
 * stage's particle fades. DIIH_Stage5_FadeOut reads the shared ReverseCustomAnim flag to pick a
 * direction. Forward, it fades the seven materials of "stage_02" out and hides that stage. In
 * reverse, it fades them back in, and during a reset it chains into the stage 3 clip and
 * DIIH_Stage4_FadeOut. DII_Stage1ParticleControlFWD is a fixed timeline of waits that shows smoke,
 * fire and thrusters, fades them and moves the gantry away. Each step ends by writing the shared
 * rocket_anim*_out and rocket_anim*_available flags and Globals.Instance.currRocketStage.
 * Throughout, every SetActive(false) is paired with addOncetoIgnoreChildrenList and every
 * SetActive(true) with removeAllfromIgnoreChildrenList, so the ignoreChildren list stays in step
 * with what is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using Vuforia;
using UnityEngine;

public partial class S3D_buildlist : MonoBehaviour
{
    /// <summary>
    /// Coroutine whose direction is set by ReverseCustomAnim when it starts. The duration argument
    /// sets the speed of the alpha ramp and of the reverse rotation. The forward branch sets
    /// currRocketStage to 4; the reverse branch either continues a reset into stage 4 or stops and
    /// re-enables the buttons.
    /// </summary>
    public IEnumerator DIIH_Stage5_FadeOut(GameObject go, float duration)
    {
        // Transform.Find returns null for a missing child, so a model without a direct child named
        // stage_02 throws at the .gameObject access.
        GameObject stage_2_PF = go.transform.Find("stage_02").gameObject; ;
        //Grab the material of the giganto rocket, (2nd stage)
        Material stage2A_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[0]; 
        // The renderer must hold at least seven materials (indices 0 to 6), or this line or one of
        // the next ones throws IndexOutOfRangeException.
        Material stage2B_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[1];
        Material stage2C_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[2];
        Material stage2D_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[3];
        Material stage2E_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[4];
        Material stage2F_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[5];
        Material stage2G_mat = stage_2_PF.GetComponent<MeshRenderer>().materials[6];

        //Just for fading the 2nd stage in this instance
        //Fade the transparency value up to visible equals 1.0f

        float matInt = 1;
        // In reverse the stage must be visible before its alpha can rise, so it is re-activated
        // and dropped from the ignore list, and the ramp starts from 0 instead of 1.
        if (ReverseCustomAnim)
        {
            stage_2_PF.SetActive(true);
            removeAllfromIgnoreChildrenList(stage_2_PF.name);
            matInt = 0;
        }
        Debug.Log("~~~~~~~~~ DIIH_Stage5_FadeOut  --ReverseCustomAnim: " + ReverseCustomAnim + "  --rocket_anim5_out: " + rocket_anim5_out + "  --resetRocketAnim: " + resetRocketAnim);
        if (ReverseCustomAnim)
        {
            // A reset turns the model in 1 s; otherwise the turn takes duration.
            float rotationTime = duration;
            if (resetRocketAnim)
            {
                rotationTime = 1;
            }

            Debug.Log("--- rocketAnimButtonResetTimer -- aaa");
            // Turns the parent from 50 to 40 degrees, undoing the 40 to 50 turn made by the
            // forward branch. The last argument is always false here, because this branch only
            // runs while ReverseCustomAnim is true.
            StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, rotationTime, 50, 40, !ReverseCustomAnim));
            //have FWD PAM Thruster for DII HEAVY turn on with stage 5
            //this takes place when going backward
            StartCoroutine(fadeSingleParticleSystem(go.transform.Find("stage_03").Find("PAM thruster").gameObject, 1, 0, .3f));
            // Both thrusters go on the ignore list: the PAM thruster is fading over 0.3 s and the
            // Delta-K thruster is hidden on the next line.
            addOncetoIgnoreChildrenList("PAM thruster");
            addOncetoIgnoreChildrenList("Delta-K thruster");
            go.transform.Find("stage_02").Find("Delta-K thruster").gameObject.SetActive(false);

            // Alpha keys as (alpha, time): fully opaque at the start of a particle's life and
            // transparent at 96.5 % of it. They are written while the Delta-K thruster is
            // inactive, so they are in place when it is shown again at the end of the reverse run.
            GradientAlphaKey[] DIIHdeltaKTGrAlpha = new GradientAlphaKey[2];
            DIIHdeltaKTGrAlpha[0] = new GradientAlphaKey(1f, 0f);
            DIIHdeltaKTGrAlpha[1] = new GradientAlphaKey(0f, .965f);
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("stage_02").Find("Delta-K thruster").gameObject, DIIHdeltaKTGrAlpha);
            // Alpha climbs by deltaTime/duration each frame. For example, with duration 2 s at 60
            // fps each step is about 0.0083, so it reaches 1 in about 120 frames. The last frame
            // can overshoot 1 by up to one step. A duration of 0 gives an infinite step, so the
            // loop ends after one frame.
            while (matInt < 1f)
            {

                //Update the float value based on the server fade rate
                matInt += Time.deltaTime / duration;
                //Steadily increment the temp float by change in time based on current frame rate
                Color fadeOutColor = new Color(0.799999952f, 0.799999952f, 0.799999952f, matInt);
                //Set that value to the float inside the shader using Color datatype 

                stage2A_mat.color = fadeOutColor;
                stage2B_mat.color = fadeOutColor;
                stage2C_mat.color = fadeOutColor;
                stage2D_mat.color = fadeOutColor;
                stage2E_mat.color = fadeOutColor;
                stage2F_mat.color = fadeOutColor;
                stage2G_mat.color = fadeOutColor;

                yield return null;
            }
            // Once the stage is fully shown, the faded PAM thruster is switched off and marked
            // ignored again.
            go.transform.Find("stage_03").Find("PAM thruster").gameObject.SetActive(false);
            addOncetoIgnoreChildrenList("PAM thruster");

            //for continuous fade in custom animation, still using old fade-out method

            if (matInt >= 1.0f && rocket_anim5_out && resetRocketAnim)
            {
                // The loop only exits with matInt at or above 1, so the branch depends on the two
                // flags alone. With a reset in progress, the rewind goes on to the previous stage
                // instead of stopping here.
                matInt = 1f;
                rocket_anim5_out = false;
                resetRocketAnim = true;
                ReverseCustomAnim = true;
                clipIsPlaying = false;
                // A speed of -3 plays the clip backwards three times as fast, so it lasts
                // length/3. For example, a 6 s clip rewinds in 2 s, which is the time given to
                // animationDelay and to the stage 4 fade below.
                animat["stage_3"].speed = -3f;
                animat.Play("stage_3");
                // Buttons are disabled so no other animation can start while the chained rewind is
                // running.
                disableAnimationButtons(animPanelBtnList);
                StartCoroutine(animationDelay(animat["stage_3"].length / 3));
                StartCoroutine(DIIH_Stage4_FadeOut(DII_Heavy_Root, animat["stage_3"].length / 3));
            }
            else if (matInt >= 1.0f && rocket_anim5_out && !resetRocketAnim)
            {
                // End of a single reverse step with no reset. The buttons come back after 3 s, the
                // Delta-K thruster is shown again, and only stages 4 and 5 are left available.
                Debug.Log("----DIIH_Stage5_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
                StartCoroutine(rocketAnimButtonResetTimer(3f, false));
                removeAllfromIgnoreChildrenList("Delta-K thruster");
                go.transform.Find("stage_02").Find("Delta-K thruster").gameObject.SetActive(true);
                matInt = 1f;
                rocket_anim5_out = false;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = true;
                rocket_anim5_available = true;
                ReverseCustomAnim = false;
                Debug.Log("About to yield for " + duration + " seconds");
                // Keeps the coroutine alive for one more duration; only a log line follows it.
                yield return new WaitForSeconds(duration);
                Debug.Log("clipIsPlaying: " + clipIsPlaying);
            }

        }
        else if (!ReverseCustomAnim)
        {
            // Forward: the PAM thruster is hidden and given a fade-out gradient, and the Delta-K
            // thruster fades over half of duration while the stage fades.
            GradientAlphaKey[] DIIHpamGrAlpha = new GradientAlphaKey[2];
            DIIHpamGrAlpha[0] = new GradientAlphaKey(1f, 0f);
            DIIHpamGrAlpha[1] = new GradientAlphaKey(0f, .965f);
            go.transform.Find("stage_03").Find("PAM thruster").gameObject.SetActive(false);
            addOncetoIgnoreChildrenList("PAM thruster");
            setSingleParticleSystemAlphaColorKeys(go.transform.Find("stage_03").Find("PAM thruster").gameObject, DIIHpamGrAlpha);
            StartCoroutine(fadeSingleParticleSystem(go.transform.Find("stage_02").Find("Delta-K thruster").gameObject, 1, 0, (duration * .5f)));
            // Each step is 1.05 × deltaTime/duration, so going from 1 down to 0.01 takes about
            // 0.99/1.05 ≈ 0.94 of duration. For example, duration 2 s finishes in about 1.89 s.
            // The final value can dip slightly below 0.01 or below zero.
            while (matInt > 0.01f)
            {

                //Update the float value based on the server fade rate
                matInt -= (Time.deltaTime / duration)*1.05f;
                //Steadily increment the temp float by change in time based on current frame rate
                Color fadeOutColor = new Color(0.799999952f, 0.799999952f, 0.799999952f, matInt);
                //Set that value to the float inside the shader using Color datatype 

                stage2A_mat.color = fadeOutColor;
                stage2B_mat.color = fadeOutColor;
                stage2C_mat.color = fadeOutColor;
                stage2D_mat.color = fadeOutColor;
                stage2E_mat.color = fadeOutColor;
                stage2F_mat.color = fadeOutColor;
                stage2G_mat.color = fadeOutColor;

                yield return null;
            }
            //custom animation for continuous fade-in in advancing to 5th stage
            if (matInt <= 0.01f)
            {
                // The loop only exits with matInt at or below 0.01, so this block always runs
                // after a forward fade.
                Debug.Log("----DIIH_Stage5_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
                // The removal repeats until no entry for the name remains, so no leftover
                // duplicate keeps the PAM thruster ignored after it is shown.
                while(ignoreChildren.Contains("PAM thruster"))
                {
                    removeAllfromIgnoreChildrenList("PAM thruster");
                }
                go.transform.Find("stage_03").Find("PAM thruster").gameObject.SetActive(true);
                //added  to keep button active
                StartCoroutine(rocketAnimButtonResetTimer(3.5f, !ReverseCustomAnim));
                // Turns from 40 to 50 degrees, the opposite of the reverse branch's 50 to 40.
                StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 3.5f, 40, 50, !ReverseCustomAnim));
                matInt = 0;
                // The faded stage is hidden and marked ignored; the reverse branch undoes both at
                // its start.
                stage_2_PF.SetActive(false);
                addOncetoIgnoreChildrenList(stage_2_PF.name);
                // Marks stage 5 as played out, which the reverse branch's end checks test. Stages
                // 4 and 5 stay available and 2 and 3 do not.
                rocket_anim5_out = true;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = true;
                rocket_anim5_available = true;

                Globals.Instance.currRocketStage = 4;
            }
        }
    }

    //This particle system contols the KG rocket's particles in the 1st stage
    public void resetDeltaIIStage1ParticleFades(GameObject go)
    {
        // Gradient keys are (alpha, time): opaque until 75 % of a particle's life, then fading to
        // 0 at its end. The same gradient goes to most gantry smoke systems.
        GradientAlphaKey[] DIIilkGradient = new GradientAlphaKey[3];
        DIIilkGradient[0] = new GradientAlphaKey(1f, 0f);
        DIIilkGradient[1] = new GradientAlphaKey(1f, 0.75f);
        DIIilkGradient[2] = new GradientAlphaKey(0f, 1f);
        GradientAlphaKey[] fastSlowGradient = new GradientAlphaKey[2];
        // Opaque only from 73.2 % of life, transparent by 92.4 %. Particle System (4) is the only
        // system given this gradient.
        fastSlowGradient[0] = new GradientAlphaKey(1f, 0.732f);
        fastSlowGradient[1] = new GradientAlphaKey(0f, 0.924f);
        // A missing "Delta_Gantry Smoke (1)" child makes Find return null, and the next call then
        // throws.
        Transform DIIGantrySmoke = go.transform.Find("Delta_Gantry Smoke (1)");
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (1)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (1 dark)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (2)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (2 dark)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (3)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (4)").gameObject, fastSlowGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (2 illumination)").gameObject, DIIilkGradient);
        //a child of DIIGantrySmoke
        setSingleParticleSystemAlphaColorKeys(DIIGantrySmoke.transform.Find("Particle System (2 illumination) (1)").gameObject, DIIilkGradient);

        // smokePuffsGradient holds full alpha until 70.9 % of life; smokeFadingGradient fades
        // linearly over the whole life.
        GradientAlphaKey[] smokePuffsGradient = new GradientAlphaKey[2];
        smokePuffsGradient[0] = new GradientAlphaKey(1f, 0.709f);
        smokePuffsGradient[1] = new GradientAlphaKey(0f, 1f);
        GradientAlphaKey[] smokeFadingGradient = new GradientAlphaKey[2];
        smokeFadingGradient[0] = new GradientAlphaKey(1f, 0f);
        smokeFadingGradient[1] = new GradientAlphaKey(0f, 1f);
        //a child of go
        Transform DIITunnelSmoke = go.transform.Find("Delta_Tunnel Smoke (1)").transform;
        setSingleParticleSystemAlphaColorKeys(DIITunnelSmoke.transform.Find("white smoke").gameObject, smokePuffsGradient);
        setSingleParticleSystemAlphaColorKeys(DIITunnelSmoke.transform.Find("black smoke").gameObject, smokeFadingGradient);
        setSingleParticleSystemAlphaColorKeys(DIITunnelSmoke.transform.Find("tunnel fire").gameObject, smokePuffsGradient);

        // Thruster flame keys hold full alpha to 69.1 % and reach 0 at 90 %. The two smoke
        // gradients that follow are used for the sub-systems under "Thruster Smoke".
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

        // The four solid thrusters are hidden first. Transform.Find still reaches children of
        // inactive objects, so their gradients can be set below while they stay hidden.
        go.transform.Find("_root").Find("Thruster (solid_01)").gameObject.SetActive(false);
        go.transform.Find("_root").Find("Thruster (solid_01) (1)").gameObject.SetActive(false);
        go.transform.Find("_root").Find("Thruster (solid_01) (2)").gameObject.SetActive(false);
        go.transform.Find("_root").Find("Thruster (solid_01) (3)").gameObject.SetActive(false);
        // Only the child particle names are marked ignored here. DII_Stage1ParticleControlFWD
        // removes these names, together with the four thruster names, when it shows the thrusters.
        addOncetoIgnoreChildrenList("Orange Outer");
        addOncetoIgnoreChildrenList("fire smoke");
        addOncetoIgnoreChildrenList("white smoke");
        // Each of the four thrusters gets the same three gradients: flame, fire smoke and white
        // smoke.
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01)").Find("Orange Outer").gameObject, thrusterGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("fire smoke").gameObject, thrusterSmokeGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("white smoke").gameObject, thrusterSmokeWhiteSubGradient);

        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Orange Outer").gameObject, thrusterGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Thruster Smoke").Find("fire smoke").gameObject, thrusterSmokeGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Thruster Smoke").Find("white smoke").gameObject, thrusterSmokeWhiteSubGradient);

        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Orange Outer").gameObject, thrusterGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Thruster Smoke").Find("fire smoke").gameObject, thrusterSmokeGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Thruster Smoke").Find("white smoke").gameObject, thrusterSmokeWhiteSubGradient);

        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Orange Outer").gameObject, thrusterGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Thruster Smoke").Find("fire smoke").gameObject, thrusterSmokeGradient);
        setSingleParticleSystemAlphaColorKeys(go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Thruster Smoke").Find("white smoke").gameObject, thrusterSmokeWhiteSubGradient);
    }

    //This particle system contols the KG rocket's particles in the 1st stage
    public IEnumerator DII_Stage1ParticleControlFWD(GameObject go, float speedFactor)

    {
        // Timeline from the start of the coroutine: 0 s tunnel smoke shown, 4.5 s gantry smoke,
        // 5.5 s tunnel fire and thrusters, 7.66 s fades and gantry move, 9.32 s gantry hidden and
        // model turned, 9.72 s stage_01 thrusters shown, 12.72 s thruster fades, 14.72 s flags
        // set. The speedFactor argument is not read in this body.
        go.transform.Find("Delta_Tunnel Smoke (1)").Find("tunnel fire").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("tunnel fire");
        // hide tunnel colliders on 2nd stage DII
        go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false);
        // The colliders are hidden and marked ignored at the start, so they stay off for the whole
        // sequence.
        addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)");
        go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)");

        //hide k thruster while backing it up
        go.transform.Find("_root").Find("stage_02").Find("Delta_K_thruster").gameObject.SetActive(false);
        // Looked up under _root/stage_02 and hidden before any smoke appears.
        addOncetoIgnoreChildrenList("Delta_K_thruster");

        Debug.Log("#########  DII_Stage1ParticleControlFWD");
        go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_Tunnel Smoke (1)");
        // The tunnel smoke runs alone for 4.5 s before the gantry smoke joins it.
        yield return new WaitForSeconds(4.5f);
        go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive(true);
        removeAllfromIgnoreChildrenList("Delta_Gantry Smoke (1)");
        
        yield return new WaitForSeconds(1.0f);
        go.transform.Find("Delta_Tunnel Smoke (1)").Find("tunnel fire").gameObject.SetActive(true);
        // The tunnel fire was hidden at the start and now appears one second after the gantry
        // smoke.
        removeAllfromIgnoreChildrenList("tunnel fire");
        //make stage 1 thrusters visible
        //although they are all visible in reality, turning some off, will make it look more horzontal
        //and thus indenpendent of the other 2 stages
        removeAllfromIgnoreChildrenList("Thruster (solid_01)");
        // Names are cleared from the ignore list before the objects are activated below, matching
        // what resetDeltaIIStage1ParticleFades added.
        removeAllfromIgnoreChildrenList("Thruster (solid_01) (1)");
        removeAllfromIgnoreChildrenList("Thruster (solid_01) (2)");
        removeAllfromIgnoreChildrenList("Thruster (solid_01) (3)");
        removeAllfromIgnoreChildrenList("fire smoke");
        removeAllfromIgnoreChildrenList("white smoke");
        removeAllfromIgnoreChildrenList("Orange Outer");

        go.transform.Find("_root").Find("Thruster (solid_01)").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01)").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01)").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);

        go.transform.Find("_root").Find("Thruster (solid_01) (1)").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);

        go.transform.Find("_root").Find("Thruster (solid_01) (2)").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);

        go.transform.Find("_root").Find("Thruster (solid_01) (3)").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);
        //hide thruster smoke turn when backing it u
        go.transform.Find("Delta_Thruster Collider (1)").localPosition = new Vector3(0, -82f, 0);

        // Thrusters and smoke burn for 2.16 s before anything starts to fade.
        yield return new WaitForSeconds(2.16f);

        float gantryFadeTime = 1.66f;
        //Stage1's smoke removal control transform.Find("Delta_Gantry Smoke (1)")

        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Delta_Gantry Smoke (1)").gameObject, 1, 0, .9f * gantryFadeTime));

        //Stage1's smoke removal control transform.Find("Delta_Tunnel Smoke (1)")
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Delta_Tunnel Smoke (1)").gameObject, 1, 0, .9f * gantryFadeTime));

        //Stage1's tunnel fire removal control
        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("Delta_Tunnel Smoke (1)").Find("tunnel fire").gameObject, 1, 0, .9f * gantryFadeTime));

        //Stage1's hoses removal control for transform.Find("Gantry_Messenger"
        StartCoroutine(fadeChildren(go.transform.Find("Gantry_Messenger").gameObject, 1, 0, .9f * gantryFadeTime));

        //Stage1's hoses removal control for hose 01
        StartCoroutine(rotateHoses(go.transform.Find("Gantry_Messenger").Find("hose_01").gameObject, gantryFadeTime, 60));
        //Stage1's hoses removal control for hose 02
        StartCoroutine(rotateHoses(go.transform.Find("Gantry_Messenger").Find("hose_02").gameObject, gantryFadeTime, 60));
        //Stage1's hoses removal control for hose 03
        StartCoroutine(rotateHoses(go.transform.Find("Gantry_Messenger").Find("hose_03").gameObject, gantryFadeTime, 60));

        //Stage1's rocket_move control
        StartCoroutine(moveRocket(go.transform.Find("Gantry_Messenger").gameObject, new Vector3(0, -5f, 0), gantryFadeTime));

        // Waits out the hose rotation and the 5-unit move of Gantry_Messenger, both 1.66 s, before
        // deactivating that object.
        yield return new WaitForSeconds(gantryFadeTime);
        go.transform.Find("Gantry_Messenger").gameObject.SetActive(false);
        addOncetoIgnoreChildrenList("Gantry_Messenger");
        //refactored some values so that number 1 stage 0 doesn't unnecesarily rotate, just the first stage under the matris shell...
        //added so models changes degrees later than when the button is reset time dealyed
        StartCoroutine(rocketAnimButtonResetTimer(5.1f, true));
        //the moment the rocket goes under the shell and begins to open.
        StartCoroutine(rotateRocketModelAboutLocalY(go, 5f, 0f, 10f, true));

        // The stage_01 thrusters appear 0.4 s after the turn from 0 to 10 degrees begins.
        yield return new WaitForSeconds(0.4f);
        // do/while(false) runs its body exactly once; the 3 s wait inside it is part of the
        // timeline.
        do
        {
            //wait a little after the animation has stalled and thrusters have had a chance to burn out...
            GameObject DII_root = go.transform.Find("_root").gameObject;
            // The three solid thrusters and the liquid thruster under stage_01 are switched on and
            // cleared from the ignore list together.
            DII_root.transform.Find("stage_01").Find("solid_01").Find("Delta_solid_01 thruster").gameObject.SetActive(true);
            DII_root.transform.Find("stage_01").Find("solid_02").Find("Delta_solid_02 thruster").gameObject.SetActive(true);
            DII_root.transform.Find("stage_01").Find("solid_03").Find("Delta_solid_03 thruster").gameObject.SetActive(true);
            removeAllfromIgnoreChildrenList("Delta_solid_01 thruster");
            removeAllfromIgnoreChildrenList("Delta_solid_02 thruster");
            removeAllfromIgnoreChildrenList("Delta_solid_03 thruster");

            DII_root.transform.Find("stage_01").Find("Delta_liquid thruster").gameObject.SetActive(true);
            removeAllfromIgnoreChildrenList("Delta_liquid thruster");
            yield return new WaitForSeconds(3f);
        } while (false);

        // All eight fades, two per solid thruster, last 2 s, matching the 2 s wait that follows.
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("_root").Find("Thruster (solid_01)").Find("Thruster Smoke").gameObject, 1, 0, 2));

        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("_root").Find("Thruster (solid_01)").Find("Orange Outer").gameObject, 1, 0, 2));

        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Thruster Smoke").gameObject, 1, 0, 2));

        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("_root").Find("Thruster (solid_01) (1)").Find("Orange Outer").gameObject, 1, 0, 2));

        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Thruster Smoke").gameObject, 1, 0, 2));

        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("_root").Find("Thruster (solid_01) (2)").Find("Orange Outer").gameObject, 1, 0, 2));

        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Thruster Smoke").gameObject, 1, 0, 2));

        StartCoroutine(fadeSingleParticleSystem(go.transform.Find("_root").Find("Thruster (solid_01) (3)").Find("Orange Outer").gameObject, 1, 0, 2));

        yield return new WaitForSeconds(2.0f);
        Debug.Log("rocket_anim1_out = true;");
        // Stage 1 is marked played out: stages 1 and 2 become available and 3 to 5 do not.
        // currRocketStage is then set to 1.
        rocket_anim1_out = true;
        rocket_anim1_available = true;
        rocket_anim2_available = true;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        rocket_anim5_available = false;

        Globals.Instance.currRocketStage = 1;
        // Unity treats a yielded value that is not a wait instruction as a one-frame wait, so the
        // coroutine ends one frame after the flags are set.
        yield return false;
    }
}
