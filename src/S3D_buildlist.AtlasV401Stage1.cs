using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using System.Linq;

public partial class S3D_buildlist : MonoBehaviour
{
    /// <summary>
    /// Turns go about the world Y axis by rotation degrees in equal 0.1 s steps. A duration of zero
    /// or less skips the loop, so nothing turns and nothing is divided by zero.
    /// </summary>
    public IEnumerator rotateHoses(GameObject go, float duration, float rotation)
    {

        //We define the duration of the sleep to be stepSize
        // and then run until we reach movementDuration
        float deltaTime = 0f;

        //Each loop step is 0.1 seconds. Adjust as needed for shorter or longer durations. 
        float stepSize = 0.1f;
        
        // Only y is set inside the loop, so x and z stay zero and the turn is about world Y alone.
        Vector3 rotateVector = new Vector3(0f, 0f, 0f);

        //Storing the total angle we've rotated
        float totalAngle = 0;

        // Each pass adds rotation * 0.1 / duration. With 1.66 s and -40 that is about -2.41
        // degrees per step, over 17 steps, because 16 steps reach only 1.6 s.
        while (deltaTime < duration)
        {

            //Calc your movement vector based on stepsize and remaining duration
            rotateVector.y = rotation * (stepSize / duration);

            //Apply your movement vector
            go.transform.Rotate(rotateVector,Space.World);

            //Increment your deltatime by stepSize
            deltaTime += stepSize;

            //Add movement amount (not needed in this example, but useful in other cases)
            totalAngle += rotation * (stepSize / duration);

            //Wait for your step, then continue
            yield return new WaitForSeconds(stepSize);

        }//end while loop

        // The false yield only ends the coroutine. Callers start it and never read the value.
        yield return false;

    }//end rotate coroutine

    /// <summary>
    /// Same stepping as rotateHoses, but about world X. The forward and reverse sequences call it
    /// with opposite signs of the same angle.
    /// </summary>
    public IEnumerator rotateFan(GameObject go, float duration, float rotation)
    {

        //We define the duration of the sleep to be stepSize
        // and then run until we reach movementDuration
        float deltaTime = 0f;

        //Each loop step is 0.1 seconds. Adjust as needed for shorter or longer durations. 
        float stepSize = 0.1f;

        // Only x is set inside the loop, so the fan turns about world X alone.
        Vector3 rotateVector = new Vector3(0f, 0f, 0f);

        //Storing the total angle we've rotated
        float totalAngle = 0;

        // With 4.6 s and 74 degrees each step adds about 1.61 degrees. With the reverse call of
        // 0.2 s and -74, two steps of -37 run.
        while (deltaTime < duration)
        {

            //Calc your movement vector based on stepsize and remaining duration
            rotateVector.x = rotation * (stepSize / duration);

            //Apply your movement vector
            go.transform.Rotate(rotateVector, Space.World);

            //Increment your deltatime by stepSize
            deltaTime += stepSize;

            //Add movement amount (not needed in this example, but useful in other cases)
            totalAngle += rotation * (stepSize / duration);

            //Wait for your step, then continue
            yield return new WaitForSeconds(stepSize);

        }//end while loop

        // The false yield only ends the coroutine.
        yield return false;

    }//end rotate coroutine

    //Makes a spacecraft model move locally, i.e. relative to its parent object. 
    public IEnumerator moveRocket(GameObject go, Vector3 shiftVector, float duration)
    {
        //We define the duration of the sleep to be stepSize
        float stepSize = 0.05f;

        // The shift is applied to localPosition in 0.05 s steps, so the motion is relative to the
        // parent. Forward lifts 4 units over 1.66 s, about 0.12 per step.
        float elapsedTime = 0f;
        // A duration of zero or less skips the loop and leaves the position unchanged.
        while (elapsedTime < duration)
        {

            // Each step adds shiftVector * 0.05 / duration, so a 4 unit shift over 1.66 s adds
            // about 0.12 units per step; the last step adds only what is left.
            go.transform.localPosition = go.transform.localPosition + shiftVector * (Mathf.Min(stepSize, duration - elapsedTime) / duration);

            // Time is counted in fixed steps rather than real frame time, so the whole move takes
            // at least duration seconds of waits.
            elapsedTime = elapsedTime + stepSize;
            yield return new WaitForSeconds(stepSize);
        }

    }//end moveRocket method

    //This animation function fades Atlas401 smoke. Atlas401 is the only rocket with realistic smoke particle effects. 
    //The design of the other rockets is such that the engine plumes are light and look good, are not associated 
    //with enough of a "growing" sequence of child-sibling particle system components to need as much fading. 
    public IEnumerator ATLASV401_Stage1ParticleControlFWD(GameObject go, float duration)
    {

        ////// Tunnel Smoke
        ///
        Debug.Log("^%^%^%^%^%^%^% ATLASV401 Particle Control FWD AAA");

        // The tunnel smoke is switched on first and starts the firing order. The waits that follow
        // space out each later effect from this point.
        go.transform.Find("Tunnel Smoke_Atlas401").gameObject.SetActive(true);

        //Needed to allow Instantiation of plume smoke as particle children. 
        removeAllfromIgnoreChildrenList("Tunnel Smoke_Atlas401");
        // Listed again further down. Removing a name that is already gone should leave the list as
        // it is.
        removeAllfromIgnoreChildrenList("fire smoke");
        removeAllfromIgnoreChildrenList("white smoke");

        // Firing order is "Tunnel Smoke Particle" - "Gantry Burn mesh" 
        //                 - "Gantry Smoke components" - "Gantry Burn Mesh" - "Thruster Burn Smoke"
        yield return new WaitForSeconds(4.5f);

        // Gantry and Gantry "Particle System (1)" for "smoke from above" coming from the Atlas V 401. 
        go.transform.Find("Gantry Smoke_Atlas401").gameObject.SetActive(true);

        //Needed to allow Instantiation of plume smoke as particle children. 
        removeAllfromIgnoreChildrenList("Gantry Smoke_Atlas401");
        // Every gantry smoke child that resetAtlasV401Stage1ParticleFades later re-keys is cleared
        // here, so all seven can emit.
        removeAllfromIgnoreChildrenList("Particle System (1)");
        removeAllfromIgnoreChildrenList("Particle System (1 dark)");
        removeAllfromIgnoreChildrenList("Particle System (2)");
        removeAllfromIgnoreChildrenList("Particle System (2 dark)");
        removeAllfromIgnoreChildrenList("Particle System (3)");
        removeAllfromIgnoreChildrenList("Particle System (4)");
        removeAllfromIgnoreChildrenList("Particle System (2 illumination)");

        // The AAA to GGG logs mark each stage of the sequence, so the timing can be traced in the
        // console.
        Debug.Log("AAA");

        // This 1.0 s wait follows the 4.5 s one, so the thruster plumes start 5.5 s after the
        // sequence begins.
        yield return new WaitForSeconds(1.0f);

        //// Thruster Burn Mesh with Thruster smoke

        //Atlas et thruster 
        removeAllfromIgnoreChildrenList("Atlas401 Thruster");
        // These names match the children switched on just below, so each one can spawn its smoke.
        removeAllfromIgnoreChildrenList("Orange Outer");
        removeAllfromIgnoreChildrenList("fire smoke");
        removeAllfromIgnoreChildrenList("white smoke");
        removeAllfromIgnoreChildrenList("Thruster (1)");
        removeAllfromIgnoreChildrenList("Thruster");


        // The full path is repeated for each effect. Renaming any node in the hierarchy breaks
        // these lookups with a null reference.
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster (1)").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster (1)").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster (1)").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster").Find("Thruster Smoke").Find("fire smoke").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster").Find("Orange Outer").gameObject.SetActive(true);
        go.transform.Find("_root").Find("Atlas401 Thruster").Find("Thruster").Find("Thruster Smoke").Find("white smoke").gameObject.SetActive(true);
        // The parent is activated after its children, so all plumes appear together in one frame.
        go.transform.Find("_root").Find("Atlas401 Thruster").gameObject.SetActive(true);

        // The whole thruster group fades from 0 to 1 over 1 s, while the call below fades each
        // plume part on its own.
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("_root").Find("Atlas401 Thruster").gameObject, 0.0f, 1.0f, 1.0f));
        fadeAtlas401ThrusterParticles(go.transform.Find("_root").Find("Atlas401 Thruster").gameObject);

        /////// Thruster Burns for Atlas V401 at first stage
        ///


        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters_Atlas401").gameObject.SetActive(true);
        // Cleared before the 2.16 s wait, so the liquid thrusters can emit once they are switched
        // on later.
        removeAllfromIgnoreChildrenList("Liquid Thrusters_Atlas401");
        removeAllfromIgnoreChildrenList("liquid_01 Thruster");
        removeAllfromIgnoreChildrenList("liquid_02 Thruster");

        Debug.Log("BBB");

        // The fans appear 7.66 s into the sequence, after 4.5 + 1.0 + 2.16 s of waits.
        yield return new WaitForSeconds(2.16f);

        // Removing these from the instantiation list just as an extra measure to guarantee they'll show. You can keep them here - doesn't change anything.
        removeAllfromIgnoreChildrenList("thruster_fan_1");
        // Cleared the same way as thruster_fan_1 above.
        removeAllfromIgnoreChildrenList("thruster_fan_2");
        removeAllfromIgnoreChildrenList("thruster_fan_3");
        removeAllfromIgnoreChildrenList("thruster_fan_4");
        removeAllfromIgnoreChildrenList("thruster_fan_5");
        removeAllfromIgnoreChildrenList("thruster_fan_6");

        // The fans must be active before rotateFan starts below, or their turning cannot be seen.
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_1").gameObject.SetActive(true);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_2").gameObject.SetActive(true);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_3").gameObject.SetActive(true);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_4").gameObject.SetActive(true);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_5").gameObject.SetActive(true);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_6").gameObject.SetActive(true);

        //Allow the Atlas thruster plumes from liquid rocket engines to be rendered on demand:
        removeAllfromIgnoreChildrenList("Atlas401 Thruster");

        // The gantry fades concurrent with a higher ejection into space for the Atlas rocket.
        // The translation of the model through space is handled by moveRocket below. 
        float gantryFadeTime = 1.66f;
        // The gantry is looked up once and reused for the fade and for the five hoses.
        GameObject Gantry_Atlas401GO = go.transform.Find("Gantry_Atlas401").gameObject;
        // Slightly shorten the fade so the gantry disappears first. 
        StartCoroutine(fadeChildren(Gantry_Atlas401GO, 1.0f, 0.0f, 0.9f * gantryFadeTime));

        // As the rocket moves forward and up into space, the gantry support equipment disconnect and move away. 
        StartCoroutine(rotateHoses(Gantry_Atlas401GO.transform.Find("hose_01").gameObject, gantryFadeTime, -40f));
        // All hoses share gantryFadeTime, so they swing away while the gantry fades.
        StartCoroutine(rotateHoses(Gantry_Atlas401GO.transform.Find("hose_02").gameObject, gantryFadeTime, -40f));
        StartCoroutine(rotateHoses(Gantry_Atlas401GO.transform.Find("hose_03").gameObject, gantryFadeTime, -40f));
        StartCoroutine(rotateHoses(Gantry_Atlas401GO.transform.Find("hose_04").gameObject, gantryFadeTime, -40f));
        StartCoroutine(rotateHoses(Gantry_Atlas401GO.transform.Find("hose_05").gameObject, gantryFadeTime, -40f));

        // Fade out the smoke clouds similar to what we just did for the gantry. 
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Gantry Smoke_Atlas401").gameObject, 1.0f, 0.0f, 0.66f) );
        // The smoke fades over 0.66 s, well inside the 1.66 s lift.
        StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Tunnel Smoke_Atlas401").gameObject, 1.0f, 0.0f, 0.66f));

        // Move the spacecraft's collider out of the way. 
        go.transform.Find("Atlas401_Thruster_Collider").position = new Vector3(0.0f, -1000.0f, 0f);
        
        //This makes the rocket move physically through space - the model, despite the pivot point, will clear the horizon. 
        StartCoroutine(moveRocket(go.transform.Find("_root").gameObject, new Vector3(0.0f, 4.0f, 0f), gantryFadeTime) );
        // The gantry, hoses, smoke and lift all start in this same frame and run side by side.
        Debug.Log("CCC");

        // Give that the chance to occur before disabling for fade and position effects. 
        yield return new WaitForSeconds(gantryFadeTime * 1.2f);

        // Shut the gantry off and keep it in the ignore list until it is needed again. 
        go.transform.Find("Gantry_Atlas401").gameObject.SetActive(false);

        // The gantry goes back on the ignore list here, and REV takes it off again before turning
        // it back on.
        addOncetoIgnoreChildrenList("Gantry_Atlas401");

        // These run concurrently with the rest of this coroutine and are not awaited.
        StartCoroutine(rocketAnimButtonResetTimer(5.27f, true));
        StartCoroutine(rotateRocketModelAboutLocalY(go, 5.0f, 0.0f, 10.0f, true));
        // After the forward run only animations 1 and 2 are on offer. REV sets the same flags back
        // with only 1 available.
        rocket_anim1_out = true;
        rocket_anim1_available = true;
        rocket_anim2_available = true;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        // The stage is held at 0 in both directions.
        Globals.Instance.currRocketStage = 0;  // 0 is first stage, 1 is second stage, 2 is third stage. 
                                            //This is just a convenience for later. 
        Debug.Log("DDD");

        // The fans start turning 0.4 s after the gantry is switched off.
        yield return new WaitForSeconds(0.4f);

        // The 4.6 s fan turn outlasts the 3.0 + 2.2 s of waits left after this point only
        // slightly, so the fans are still turning when the smoke fades.
        float fanRotateTime = 4.6f;
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_1").gameObject, fanRotateTime, 74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_2").gameObject, fanRotateTime, 74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_3").gameObject, fanRotateTime, 74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_4").gameObject, fanRotateTime, 74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_5").gameObject, fanRotateTime, 74f));
        StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_6").gameObject, fanRotateTime, 74f));

        // The Atlas rocket primary liquid stage thruster plumes are engaged now that the fans
        // can be seen rotating to allow them to emerge out from under the fans and the fans to block them. 
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters_Atlas401").Find("liquid_01 Thruster").gameObject.SetActive(true);
        // The plumes are turned on after the fans start, so they emerge beneath the turning fans.
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters_Atlas401").Find("liquid_02 Thruster").gameObject.SetActive(true);

        //Needed to allow Instantiation of plume smoke as particle children. 
        removeAllfromIgnoreChildrenList("liquid_01 Thruster");
        // Already cleared before the 2.16 s wait. Repeating it keeps the plumes able to spawn
        // smoke.
        removeAllfromIgnoreChildrenList("liquid_02 Thruster");

        // The plumes burn for 3.0 s before the smoke and fire fade begins.
        Debug.Log("EEE");
        // The fade below starts once this 3.0 s wait ends.
        yield return new WaitForSeconds(3.0f);

        // This call is not a coroutine start, so any timing it needs must be handled inside it.
        fadeAtlasV401Stage1SmokeAndFire(go, 2.0f, 1.0f, 0.0f);

        // The 2.2 s that follow leave room for the 2.0 s fade before the coroutine ends.
        Debug.Log("FFF");
        
        // The coroutine ends 2.2 s after the fade begins.
        yield return new WaitForSeconds(2.2f);

        // This is the last stage of the forward sequence.
        Debug.Log("GGG");

        // The false yield only ends the coroutine.
        yield return false;

    }

    /// <summary>
    /// Undoes the forward run. Every wait and duration is divided by speedFactor, so 2 runs twice
    /// as fast. A speedFactor of zero or less is not guarded against.
    /// </summary>
    public IEnumerator ATLASV401_Stage1ParticleControlREV(GameObject go, float speedFactor)
    {
        // Logs the start of the reverse sequence.
        Debug.Log("^%^%^%^%^%^%^% Particle Control REV AAA");

        // Atlas thruster
        addOncetoIgnoreChildrenList("Atlas401 Thruster");
        // Each thruster name goes back on the ignore list, so no new smoke is spawned while the
        // rocket returns.
        addOncetoIgnoreChildrenList("Thruster");
        addOncetoIgnoreChildrenList("Thruster (1)");

        // Liquid engine plumes
        addOncetoIgnoreChildrenList("Liquid Thrusters_Atlas401");
        // The liquid plume names are added before the plumes are switched off below.
        addOncetoIgnoreChildrenList("liquid_01 Thruster");
        addOncetoIgnoreChildrenList("liquid_02 Thruster");

        // Particle systems associated with the gantry. 
        addOncetoIgnoreChildrenList("Tunnel Smoke_Atlas401");
        // The gantry smoke is listed before it is deactivated below.
        addOncetoIgnoreChildrenList("Gantry Smoke_Atlas401");

        // Fans
        addOncetoIgnoreChildrenList("thruster_fan_1");
        // The fan names are added before the fans are switched off below.
        addOncetoIgnoreChildrenList("thruster_fan_2");
        addOncetoIgnoreChildrenList("thruster_fan_3");
        addOncetoIgnoreChildrenList("thruster_fan_4");
        addOncetoIgnoreChildrenList("thruster_fan_5");
        addOncetoIgnoreChildrenList("thruster_fan_6");

        // The smoke is switched off outright rather than faded, and its alpha keys are restored
        // later in resetAtlasV401Stage1ParticleFades.
        go.transform.Find("Tunnel Smoke_Atlas401").gameObject.SetActive(false);
        go.transform.Find("Gantry Smoke_Atlas401").gameObject.SetActive(false);

        //Turn off the liquid thruster plumes
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters_Atlas401").Find("liquid_01 Thruster").gameObject.SetActive(false);
        // The plumes are switched off at once, with no fade.
        go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters_Atlas401").Find("liquid_02 Thruster").gameObject.SetActive(false);


        // Rotate the fans back and switch them off. 
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_1").gameObject, 0.2f, -74f) );
        // -74 over 0.2 s undoes the forward 74 degree turn in two 0.1 s steps.
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_2").gameObject, 0.2f, -74f) );
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_3").gameObject, 0.2f, -74f) );
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_4").gameObject, 0.2f, -74f) );
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_5").gameObject, 0.2f, -74f) );
        StartCoroutine( rotateFan(go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_6").gameObject, 0.2f, -74f) );

        // The coroutines belong to this component, so they keep turning the fans after the fans
        // are deactivated.
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_1").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_2").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_3").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_4").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_5").gameObject.SetActive(false);
        go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_6").gameObject.SetActive(false);

        //Turn off the Atlas thruster plume
        go.transform.Find("_root").Find("Atlas401 Thruster").gameObject.SetActive(false);

        // The reset timer and model rotation scale with speedFactor like the waits below.
        StartCoroutine(rocketAnimButtonResetTimer(5.3f / speedFactor, false));
        StartCoroutine(rotateRocketModelAboutLocalY(go, 5.0f / speedFactor, 10.0f, 0.2f, false));
        // Only animation 1 stays available after the reverse run.
        rocket_anim1_out = false;
        rocket_anim1_available = true;
        rocket_anim2_available = false;
        rocket_anim3_available = false;
        rocket_anim4_available = false;
        // The stage is held at 0 here as well.
        Globals.Instance.currRocketStage = 0;  // 0 is first stage, 1 is second stage, 2 is third stage. 

        //This explicitly forces a wait period after the button has been pressed that matches some, but not all
        // of the button interactable timer. 
        yield return new WaitForSeconds(2.16f / speedFactor);

        //This make the rocket move physically back across the Earth's horizon
        StartCoroutine(moveRocket(go.transform.Find("_root").gameObject, new Vector3(0.0f, -4.0f, 0f), 3.0f / speedFactor));

        // 3.8 s covers the 3.0 s descent plus margin before the gantry is restored.
        yield return new WaitForSeconds(3.8f / speedFactor);

        // The gantry is taken off the ignore list before it is reactivated below.
        removeAllfromIgnoreChildrenList("Gantry_Atlas401");

        // Set the gantry hoses back to pre-rotation state. 
        go.transform.Find("Gantry_Atlas401").Find("hose_01").localRotation = Quaternion.Euler(Vector3.zero);
        // The hoses are set back to zero local rotation rather than turned back, so any rounding
        // left by rotateHoses is discarded.
        go.transform.Find("Gantry_Atlas401").Find("hose_02").localRotation = Quaternion.Euler(Vector3.zero);
        // Same reset as hose_01.
        go.transform.Find("Gantry_Atlas401").Find("hose_03").localRotation = Quaternion.Euler(Vector3.zero);
        // Same reset as hose_01.
        go.transform.Find("Gantry_Atlas401").Find("hose_04").localRotation = Quaternion.Euler(Vector3.zero);
        // Same reset as hose_01.
        go.transform.Find("Gantry_Atlas401").Find("hose_05").localRotation = Quaternion.Euler(Vector3.zero);

        //We're reactivating the gantry now for the next cycle. 
        go.transform.Find("Gantry_Atlas401").gameObject.SetActive(true);

        // The wait is divided by speedFactor like the others, and the model rotation is restored
        // after it.
        yield return new WaitForSeconds(0.6f / speedFactor);

        // Restore the model's starting rotation for the next cycle.
        Vector3 manualRotation = jsonObjectToVector3(spacecraftData.GetField("manual_local_rotation"));
        // Manual mode adds 60 degrees of yaw to the stored manual rotation. Otherwise the stored
        // local rotation is used as it is.
        if (Globals.Instance.isManualMode)
        {
            // Only y is offset, and x and z keep their stored values.
            manualRotation = new Vector3(manualRotation.x, manualRotation.y + 60.0f, manualRotation.z);
        } else
        {
             // Here the manual value read above is replaced by the stored local rotation.
             manualRotation = jsonObjectToVector3(spacecraftData.GetField("local_rotation"));
        }
        // The rotation is set absolutely, overriding whatever rotateRocketModelAboutLocalY left.
        go.transform.localRotation = Quaternion.Euler(manualRotation);

        //Fade back in for the next cycle. 
        StartCoroutine(fadeChildren(go.transform.Find("Gantry_Atlas401").gameObject, 0.0f, 1.0f, 0.2f));

        // Set the Atlas particle fades back to their starting transparency pattern. 
        resetAtlasV401Stage1ParticleFades(go);

        // The collider returns only after the gantry fade has had 0.2 s.
        yield return new WaitForSeconds(0.2f / speedFactor);

        //Put the spacecraft's collider back in place. 
        go.transform.Find("Atlas401_Thruster_Collider").position = new Vector3(0.0f, 0.0f, -0.3355f);

        // A short settle before the coroutine ends.
        yield return new WaitForSeconds(0.1f / speedFactor);

        // The false yield only ends the coroutine.
        yield return false;

       

    }//end ATLASV401_Stage1ParticleControlREV coroutine

    // This fades in the thruster burn parts of the Atlas model. 
    public void fadeAtlas401ThrusterParticles(GameObject atlasGO)
    {

        // Each plume part fades from 0 to 1 over 1 s, started together and not awaited.
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Orange Outer").gameObject, 0.0f, 1.0f, 1.0f));
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Thruster Smoke").Find("fire smoke").gameObject, 0.0f, 1.0f, 1.0f));
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Thruster Smoke").Find("white smoke").gameObject, 0.0f, 1.0f, 1.0f));
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Orange Outer").gameObject, 0.0f, 1.0f, 1.0f));
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0.0f, 1.0f, 1.0f));
        StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Thruster Smoke").Find("white smoke").gameObject, 0.0f, 1.0f, 1.0f));

    } // end function fadeAtlas401ThrusterParticles


    // This function resets the particle system key points on the Atlas after it's done with its fade sequence in reverse. 
    public void resetAtlasV401Stage1ParticleFades(GameObject go)
    {

        //  === Reset the thruster burn smoke particle system keys after they've been eliminated ===
        Transform go_stage = go.transform.Find("_root").Find("1st_stage");

        //Thruster Liquid Burn
        GradientAlphaKey[] stageBurnColorKeys = {
            new GradientAlphaKey(1.0f, 0.0f),
            new GradientAlphaKey(1.0f, 0.691f),
            new GradientAlphaKey(0.0f, 0.9f) };

        // Thruster Burn Smoke
        GradientAlphaKey[] stageSmokeColorKeys1 = {
            new GradientAlphaKey(1.0f, 0.0150f),
            new GradientAlphaKey(0.0f, 0.6897f) };

        // Used for the white smoke: fully opaque until 0.709 of its lifetime, then transparent at
        // 1.0.
        GradientAlphaKey[] stageSmokeColorKeys2 = {
            new GradientAlphaKey(1.0f, 0.709f),
            new GradientAlphaKey(0.0f, 1.0f) };

        // go_stage.parent is _root, so the thruster is reached through the stage's parent.
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster").Find("Orange Outer").gameObject, stageBurnColorKeys);
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster").Find("Thruster Smoke").Find("fire smoke").gameObject, stageSmokeColorKeys1);
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster").Find("Thruster Smoke").Find("white smoke").gameObject, stageSmokeColorKeys2);
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster (1)").Find("Orange Outer").gameObject, stageBurnColorKeys);
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster (1)").Find("Thruster Smoke").Find("fire smoke").gameObject, stageSmokeColorKeys1);
        setSingleParticleSystemAlphaColorKeys(go_stage.parent.transform.Find("Atlas401 Thruster").Find("Thruster (1)").Find("Thruster Smoke").Find("white smoke").gameObject, stageSmokeColorKeys2);

        //  === Reset the gantry particle system keys after they've been eliminated ===

        GradientAlphaKey[] gantryGroundSmokeColorKeys = {
            new GradientAlphaKey(1.0f, 0.0f),
            new GradientAlphaKey(1.0f, 0.75f),
            new GradientAlphaKey(0.0f, 1.0f) };

        // The same three-key ramp is applied to all seven gantry smoke children.
        Transform gantry_smoke = go.transform.Find("Gantry Smoke_Atlas401");

        // Alpha holds at 1 until 0.75 of the lifetime and reaches 0 at the end.
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (1)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (1 dark)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (2)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (2 dark)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (3)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (4)").gameObject, gantryGroundSmokeColorKeys);
        setSingleParticleSystemAlphaColorKeys(gantry_smoke.transform.Find("Particle System (2 illumination)").gameObject, gantryGroundSmokeColorKeys);

        // Setting Tunnel Smoke_Atlas401  

        GradientAlphaKey[] tunnelSmokeColorKeys1 = {
            new GradientAlphaKey(1.0f, 0.0150f),
            new GradientAlphaKey(0.0f, 0.6897f) };

        // These keys have the same values as stageSmokeColorKeys2.
        GradientAlphaKey[] tunnelSmokeColorKeys2 = {
            new GradientAlphaKey(1.0f, 0.709f),
            new GradientAlphaKey(0.0f, 1.0f) };

        // Only the white and black smoke children are re-keyed here.
        Transform tunnel_smoke = go.transform.Find("Tunnel Smoke_Atlas401").transform;

        // White smoke reaches full transparency at 0.6897 of its lifetime.
        setSingleParticleSystemAlphaColorKeys(tunnel_smoke.transform.Find("white smoke").gameObject, tunnelSmokeColorKeys1);
        // Black smoke stays opaque until 0.709 of its lifetime.
        setSingleParticleSystemAlphaColorKeys(tunnel_smoke.transform.Find("black smoke").gameObject, tunnelSmokeColorKeys2);

    }//end resetAtlasV401Stage1ParticleFades Function









} // end public partial class S3D_buildlist : MonoBehaviour
