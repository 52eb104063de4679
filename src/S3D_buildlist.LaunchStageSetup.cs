/*
 * Sets up a launch-vehicle model for the current rocket stage. For the model named in
 * Globals.Instance.currModel, it takes a local rotation or position from spacecraftData, turns
 * child objects on or off, and edits the ignore list through addOncetoIgnoreChildrenList and
 * removeAllfromIgnoreChildrenList. It also sets component fields such as rocketShadowVisible,
 * trackablePosition and the rocket_anim flags. activateParticleSystems reads
 * Globals.Instance.modelType, currModel, currRocketStage and isManualMode, so all of them must be
 * set before it is called. Nothing here clears the ignore list, so each stage branch re-states the
 * names it needs. Child lookups are chained Transform.Find calls, so the prefab hierarchy must
 * match the paths written here.
 */
using UnityEngine;

public partial class S3D_buildlist : MonoBehaviour {

    #region Start_routines


    /// <summary>
    /// Takes the model root go and returns nothing; every effect lands on go's hierarchy or on this
    /// component's fields. The model blocks are separate ifs, not else-ifs, but they test one
    /// currModel value against different strings, so at most one block runs per call. A stage
    /// number that no branch tests, such as 6 or a negative value, runs only the model's common
    /// setup. PegasusXL and ATLAS_V401 still write the rotation, DeltaIIHeavy still writes the
    /// position, and ATLAS_V551 and DeltaII write no transform.
    /// </summary>
    public void activateParticleSystems( GameObject go ) {

        // Non-launch models leave at once, so no field below is touched for them; the == compare
        // is ordinal and case-sensitive.
        if (Globals.Instance.modelType != "Launch")
            return;

        // The message reads go.name and go.transform, so a null go throws here before any setup is
        // done. The string is also built on every call.
        Debug.Log("77777777777  -- Globals.Instance.currModel: " +Globals.Instance.currModel+ "  -- " +
            " Globals.Instance.currRocketStage: " + Globals.Instance.currRocketStage + "   --  go.name: " + go.name+ "  --  go.localPosition: " + go.transform.localPosition );


        // manual_local_rotation is the starting value for every model. Each rotating block then
        // either replaces it with local_rotation or shifts one axis. The DeltaIIHeavy block writes
        // position instead of rotation.
        Vector3 newLocalRot = jsonObjectToVector3( spacecraftData.GetField( "manual_local_rotation" ) );


        //#######################################################################
        if (Globals.Instance.currModel == "PegasusXL_model") {

            // Automatic mode takes local_rotation as it is. Manual mode keeps
            // manual_local_rotation and subtracts 90 from y, so a manual (0, 180, 0) becomes (0,
            // 90, 0) before any stage offset.
            if( Globals.Instance.isManualMode == false )
                newLocalRot = jsonObjectToVector3( spacecraftData.GetField( "local_rotation" ) );
            else
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 90, newLocalRot.z );

            //this always applies
            addOncetoIgnoreChildrenList( "ShadowBlob" );

            // Stages 0 and 1 share one layout: all three thruster names are added and the model
            // sits at z 0.2. From stage 2 on, exactly one of those three names is removed per
            // stage, and y loses 18, 28, 40 or 50 degrees for stages 2 to 5.
            if( Globals.Instance.currRocketStage == 0 || Globals.Instance.currRocketStage == 1) {

                // These stages add no y offset, so a manual (0, 180, 0) ends at y 90.
                go.transform.localPosition = new Vector3(0,-.5f,0.2f);

                addOncetoIgnoreChildrenList ("Thruster (7)" );
                addOncetoIgnoreChildrenList( "thruster_stage_02" );
                addOncetoIgnoreChildrenList( "thruster_stage_03" );
            }
            else if( Globals.Instance.currRocketStage == 2 ) {

                // Only stage 2 pushes the model out to z 1.2; stages 3 and 4 set z back to 0.
                go.transform.localPosition = new Vector3(0,-.5f,1.2f);

                removeAllfromIgnoreChildrenList ("Thruster (7)" );
                addOncetoIgnoreChildrenList( "thruster_stage_02" );
                addOncetoIgnoreChildrenList( "thruster_stage_03" );

                // Worked case: manual (0, 180, 0) minus 90 gives y 90, and minus 18 gives y 72. In
                // automatic mode the 18 comes off local_rotation's y instead.
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 18, newLocalRot.z );


            }
            else if( Globals.Instance.currRocketStage == 3 ) {

                // Stages 3 and 4 differ only in their y offset (28 against 40). Both add Thruster
                // (7) again, so moving here from stage 2 puts it back on the list.
                go.transform.localPosition = new Vector3(0,-.5f,0);

                addOncetoIgnoreChildrenList ("Thruster (7)" );
                removeAllfromIgnoreChildrenList( "thruster_stage_02" );
                addOncetoIgnoreChildrenList( "thruster_stage_03" );

                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 28, newLocalRot.z );


            }
            else if( Globals.Instance.currRocketStage == 4 ) {

                go.transform.localPosition = new Vector3(0,-.5f,0);

                addOncetoIgnoreChildrenList ("Thruster (7)" );
                removeAllfromIgnoreChildrenList( "thruster_stage_02" );
                addOncetoIgnoreChildrenList( "thruster_stage_03" );

                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 40, newLocalRot.z );

            }
            else if( Globals.Instance.currRocketStage == 5 ) {

                // Stage 5 writes no localPosition, so the model keeps the position the previous
                // call left; after stage 4 that is (0, -0.5, 0).
                addOncetoIgnoreChildrenList ("Thruster (7)" );
                addOncetoIgnoreChildrenList( "thruster_stage_02" );
                removeAllfromIgnoreChildrenList( "thruster_stage_03" );

                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 50, newLocalRot.z );


            }

            // Written once, after the stage chain, so every stage gets a rotation, including
            // unmatched ones. Quaternion.Euler applies the z turn, then x, then y.
            go.transform.localRotation = Quaternion.Euler( newLocalRot );

        }
        //#######################################################################


        if( Globals.Instance.currModel == "ATLAS_V401_model") {

            // The manual shift here is +60 on y, not the -90 used by the other models; automatic
            // mode again reads local_rotation. Example: manual (0, 0, 0) becomes (0, 60, 0).
            if( Globals.Instance.isManualMode == true )
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y + 60, newLocalRot.z );
            else
                newLocalRot = jsonObjectToVector3(spacecraftData.GetField("local_rotation"));


            // Every model block except PegasusXL clears rocketShadowVisible. The PegasusXL block
            // leaves it at whatever value it had.
            rocketShadowVisible = false;


            // Only stage 0 edits the list and child activity for this model. Stages 1 to 3 change
            // rotation only, so their visible parts depend on what stage 0 or an earlier call left
            // behind.
            if( Globals.Instance.currRocketStage == 0) {

                // Structural pieces (gantry, hoses, both stages, fairing halves) come off the
                // list, while smoke, thrusters and colliders go on it below.
                removeAllfromIgnoreChildrenList ("Gantry_Atlas401" );
                removeAllfromIgnoreChildrenList ("hose_01" );
                removeAllfromIgnoreChildrenList ("hose_02" );
                removeAllfromIgnoreChildrenList ("hose_03" );
                removeAllfromIgnoreChildrenList ("hose_04" );
                removeAllfromIgnoreChildrenList ("hose_05" );
                removeAllfromIgnoreChildrenList ("1st_stage" );
                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                removeAllfromIgnoreChildrenList ("fairing_back" );
                removeAllfromIgnoreChildrenList ("fairing_front" );

                addOncetoIgnoreChildrenList( "Tunnel Smoke_Atlas401" );
                addOncetoIgnoreChildrenList( "ShadowBlob" );
                // Transform.Find with a plain name searches direct children only, so this object
                // must sit right under go. A missing child gives null, and the chained call throws
                // and stops the rest of the method.
                go.transform.Find("Tunnel Smoke_Atlas401").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "white smoke" );
                addOncetoIgnoreChildrenList( "black smoke" );

                addOncetoIgnoreChildrenList( "Gantry Smoke_Atlas401" );
                go.transform.Find("Gantry Smoke_Atlas401").gameObject.SetActive( false );

                // The seven particle-system names are only listed, not deactivated, unlike the
                // smoke objects around them.
                addOncetoIgnoreChildrenList( "Particle System (1)" );
                   addOncetoIgnoreChildrenList( "Particle System (1 dark)" );
                   addOncetoIgnoreChildrenList( "Particle System (2)" );
                   addOncetoIgnoreChildrenList( "Particle System (2 dark)" );
                    addOncetoIgnoreChildrenList( "Particle System (3)" );
                    addOncetoIgnoreChildrenList( "Particle System (4)" );
                    addOncetoIgnoreChildrenList( "Particle System (2 illumination)" );

                // Each fan is reached through _root and 1st_stage by one Find per hierarchy level.
                // All six are switched off here and then listed by bare name, since the list calls
                // take names, not paths.
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_1").gameObject.SetActive( false );
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_2").gameObject.SetActive( false );
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_3").gameObject.SetActive( false );
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_4").gameObject.SetActive( false );
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_5").gameObject.SetActive( false );
                go.transform.Find("_root").Find("1st_stage").Find("thruster_fan_6").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "thruster_fan_1" );
                addOncetoIgnoreChildrenList( "thruster_fan_2" );
                addOncetoIgnoreChildrenList( "thruster_fan_3" );
                addOncetoIgnoreChildrenList( "thruster_fan_4" );
                addOncetoIgnoreChildrenList( "thruster_fan_5" );
                addOncetoIgnoreChildrenList( "thruster_fan_6" );
                

                // Atlas401 Thruster sits directly under _root and is both listed and deactivated.
                addOncetoIgnoreChildrenList( "Atlas401 Thruster" );
                    go.transform.Find("_root").Find("Atlas401 Thruster").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Orange Outer" );
                addOncetoIgnoreChildrenList( "fire smoke" );
                   addOncetoIgnoreChildrenList( "white smoke" );

                addOncetoIgnoreChildrenList( "Liquid Thrusters_Atlas401" );

                addOncetoIgnoreChildrenList( "liquid_01 Thruster" );
                addOncetoIgnoreChildrenList( "liquid_02 Thruster" );

                addOncetoIgnoreChildrenList( "Centaur Thruster_Atlas401" );
                    // The centaur thruster lives two levels down, under _root/2nd_stage_centaur.
                    go.transform.Find("_root").Find("2nd_stage_centaur").Find("Centaur Thruster_Atlas401").gameObject.SetActive( false );

                // Both top-level colliders are switched off in stage 0, and no later stage of this
                // model switches them on again.
                addOncetoIgnoreChildrenList( "Atlas401_Gantry_Collider" );
                    go.transform.Find("Atlas401_Gantry_Collider").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Atlas401_Thruster_Collider" );
                    go.transform.Find("Atlas401_Thruster_Collider").gameObject.SetActive( false );

            }
            else if( Globals.Instance.currRocketStage == 1 ) {

                // Stages 1 to 3 subtract 10, 20 and 30 from z on top of the rotation the mode
                // chose. With manual (0, 0, 0), stage 2 gives (0, 60, -20). Stage 4 and above get
                // no offset.
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y, newLocalRot.z - 10 );

            }
            else if( Globals.Instance.currRocketStage == 2 ) {

                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y, newLocalRot.z - 20 );
            }
            else if( Globals.Instance.currRocketStage == 3 ) {

                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y, newLocalRot.z - 30 );
            }

            // Written after the stage chain, so stage 0 gets the rotation with no z shift.
            go.transform.localRotation = Quaternion.Euler( newLocalRot );
       }

        //#######################################################################
         if( Globals.Instance.currModel == "ATLAS_V551_model") {


            // Manual mode subtracts 90 from y. There is no local_rotation read for this model, so
            // automatic mode uses manual_local_rotation unchanged.
            if( Globals.Instance.isManualMode == true )
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 90, newLocalRot.z );


            rocketShadowVisible = false;

            // btn_flip is shown only in manual mode. GameObject.Find returns active objects only,
            // so scene_menu must be active or test is null and the next line throws.
            if( Globals.Instance.isManualMode == true ) {

                GameObject test = GameObject.Find("scene_menu");

                test.transform.FindChild("btn_flip").gameObject.SetActive(true);
            }
            else {

                GameObject test = GameObject.Find("scene_menu");
                test.transform.FindChild("btn_flip").gameObject.SetActive(false);


            }

            // This block writes the rotation inside each stage branch. Stage 0 uses the full
            // vector; stages 1 to 4 keep x and y but replace z with a fixed -10, -20, -30 or -50
            // instead of offsetting it.
            if( Globals.Instance.currRocketStage == 0) {


               // In stage 0 the rotation is set before the gantry fade and the particle reset.
               go.transform.localRotation = Quaternion.Euler( newLocalRot );

                // StartCoroutine runs fadeChildren at once up to its first yield, so that opening
                // part sees the list as it was before the edits below; the rest runs in later
                // frames.
                StartCoroutine(fadeChildren(go.transform.Find("Gantry_Atlas").gameObject, 0f, 1f, .2f));


                //this is just to reset it
                resetAtlasV551Stage1ParticleFades( go );

                //to reset the nudge
                go.transform.Find("Thruster_Collider").position = new Vector3(0, 0, -.3355f);


                // Stage 0 keeps the vehicle body (1st stage, solids, liquid group, centaur,
                // fairings, gantry) off the list and puts every thruster, smoke and collider name
                // on it. Later stages change many of these entries.
                removeAllfromIgnoreChildrenList ("1st_stage" );

                removeAllfromIgnoreChildrenList ("solid_01" );
                addOncetoIgnoreChildrenList ("solid_01 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_1" );

                removeAllfromIgnoreChildrenList ("solid_02" );
                addOncetoIgnoreChildrenList ("solid_02 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_2" );

                removeAllfromIgnoreChildrenList ("solid_03" );
                addOncetoIgnoreChildrenList ("solid_03 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_3" );

                removeAllfromIgnoreChildrenList ("solid_04" );
                addOncetoIgnoreChildrenList ("solid_04 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_4" );

                removeAllfromIgnoreChildrenList ("solid_05" );
                addOncetoIgnoreChildrenList ("solid_05 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_5" );

                removeAllfromIgnoreChildrenList ("Liquid Thrusters" );
                addOncetoIgnoreChildrenList ("liquid_01 Thruster" );
                addOncetoIgnoreChildrenList ("liquid_02 Thruster" );

                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                removeAllfromIgnoreChildrenList ("fairing_left" );
                removeAllfromIgnoreChildrenList ("fairing_right" );
                addOncetoIgnoreChildrenList ("Centaur Thruster" );

                addOncetoIgnoreChildrenList ("Atlas Thruster" );
                addOncetoIgnoreChildrenList ("Thruster" );
                addOncetoIgnoreChildrenList ("Orange Outer" );
                addOncetoIgnoreChildrenList ("Thruster Smoke" );
                addOncetoIgnoreChildrenList ("fire smoke" );
                addOncetoIgnoreChildrenList ("white smoke" );
                addOncetoIgnoreChildrenList ("Thruster (1)" );
                addOncetoIgnoreChildrenList ("Thruster (2)" );
                addOncetoIgnoreChildrenList ("Thruster (3)" );
                addOncetoIgnoreChildrenList ("Thruster (4)" );
                addOncetoIgnoreChildrenList ("Thruster (5)" );
                addOncetoIgnoreChildrenList ("Thruster (6)" );
                addOncetoIgnoreChildrenList ("Thruster_Collider" );
                addOncetoIgnoreChildrenList ("Gantry_Collider" );
                addOncetoIgnoreChildrenList ("Gantry Smoke" );
                // Gantry_Atlas is kept off the list in every stage branch of this model.
                removeAllfromIgnoreChildrenList ("Gantry_Atlas" );
                addOncetoIgnoreChildrenList ("Tunnel Smoke" );


            }
            else if( Globals.Instance.currRocketStage == 1) {

                // Stage 1 takes nearly every name off the list, fans and smoke included. Only
                // Centaur Thruster and the two colliders are added.
                removeAllfromIgnoreChildrenList ("1st_stage" );

                removeAllfromIgnoreChildrenList ("solid_01" );
                removeAllfromIgnoreChildrenList ("thruster_fan_1" );

                removeAllfromIgnoreChildrenList ("solid_02" );
                removeAllfromIgnoreChildrenList ("thruster_fan_2" );

                removeAllfromIgnoreChildrenList ("solid_03" );
                removeAllfromIgnoreChildrenList ("thruster_fan_3" );

                removeAllfromIgnoreChildrenList ("solid_04" );
                removeAllfromIgnoreChildrenList ("thruster_fan_4" );

                removeAllfromIgnoreChildrenList ("solid_05" );
                removeAllfromIgnoreChildrenList ("thruster_fan_5" );

                removeAllfromIgnoreChildrenList ("Liquid Thrusters" );
                removeAllfromIgnoreChildrenList ("liquid_01 Thruster" );
                removeAllfromIgnoreChildrenList ("liquid_02 Thruster" );

                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                removeAllfromIgnoreChildrenList ("fairing_left" );
                removeAllfromIgnoreChildrenList ("fairing_right" );

                addOncetoIgnoreChildrenList ("Centaur Thruster" );
                removeAllfromIgnoreChildrenList ("Atlas Thruster" );
                removeAllfromIgnoreChildrenList ("Thruster" );
                removeAllfromIgnoreChildrenList ("Orange Outer" );
                removeAllfromIgnoreChildrenList ("Thruster Smoke" );
                removeAllfromIgnoreChildrenList ("fire smoke" );
                removeAllfromIgnoreChildrenList ("white smoke" );
                removeAllfromIgnoreChildrenList ("Thruster (1)" );
                removeAllfromIgnoreChildrenList ("Thruster (2)" );
                removeAllfromIgnoreChildrenList ("Thruster (3)" );
                removeAllfromIgnoreChildrenList ("Thruster (4)" );
                removeAllfromIgnoreChildrenList ("Thruster (5)" );
                removeAllfromIgnoreChildrenList ("Thruster (6)" );
                addOncetoIgnoreChildrenList ("Thruster_Collider" );
                addOncetoIgnoreChildrenList ("Gantry_Collider" );
                removeAllfromIgnoreChildrenList ("Gantry Smoke" );
                removeAllfromIgnoreChildrenList ("Gantry_Atlas" );
                removeAllfromIgnoreChildrenList ("Tunnel Smoke" );



                // z is replaced, not offset: a manual (0, 180, 5) becomes (0, 90, 5) after the
                // -90, then (0, 90, -10) here, so the 5 is dropped.
                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-10 ) );

            }
            else if( Globals.Instance.currRocketStage == 2) {

                // Stage 2 differs from stage 1 in the solid boosters. Each solid_0N Thruster is
                // removed and each thruster_fan_N is added, where stage 1 removed the fan and left
                // the thruster name alone.
                removeAllfromIgnoreChildrenList ("1st_stage" );

                removeAllfromIgnoreChildrenList ("solid_01" );
                removeAllfromIgnoreChildrenList ("solid_01 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_1" );

                removeAllfromIgnoreChildrenList ("solid_02" );
                removeAllfromIgnoreChildrenList ("solid_02 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_2" );

                removeAllfromIgnoreChildrenList ("solid_03" );
                removeAllfromIgnoreChildrenList ("solid_03 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_3" );

                removeAllfromIgnoreChildrenList ("solid_04" );
                removeAllfromIgnoreChildrenList ("solid_04 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_4" );

                removeAllfromIgnoreChildrenList ("solid_05" );
                removeAllfromIgnoreChildrenList ("solid_05 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_5" );

                removeAllfromIgnoreChildrenList ("Liquid Thrusters" );
                removeAllfromIgnoreChildrenList ("liquid_01 Thruster" );
                removeAllfromIgnoreChildrenList ("liquid_02 Thruster" );

                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                removeAllfromIgnoreChildrenList ("fairing_left" );
                removeAllfromIgnoreChildrenList ("fairing_right" );

                addOncetoIgnoreChildrenList ("Centaur Thruster" );
                removeAllfromIgnoreChildrenList ("Atlas Thruster" );
                removeAllfromIgnoreChildrenList ("Thruster" );
                removeAllfromIgnoreChildrenList ("Orange Outer" );
                removeAllfromIgnoreChildrenList ("Thruster Smoke" );
                removeAllfromIgnoreChildrenList ("fire smoke" );
                removeAllfromIgnoreChildrenList ("white smoke" );
                removeAllfromIgnoreChildrenList ("Thruster (1)" );
                removeAllfromIgnoreChildrenList ("Thruster (2)" );
                removeAllfromIgnoreChildrenList ("Thruster (3)" );
                removeAllfromIgnoreChildrenList ("Thruster (4)" );
                removeAllfromIgnoreChildrenList ("Thruster (5)" );
                removeAllfromIgnoreChildrenList ("Thruster (6)" );
                addOncetoIgnoreChildrenList ("Thruster_Collider" );
                addOncetoIgnoreChildrenList ("Gantry_Collider" );
                removeAllfromIgnoreChildrenList ("Gantry Smoke" );
                removeAllfromIgnoreChildrenList ("Gantry_Atlas" );
                removeAllfromIgnoreChildrenList ("Tunnel Smoke" );

                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-20 ) );
            }
            else if( Globals.Instance.currRocketStage == 3) {

                // Stage 3 repeats stage 2, except that both fairing halves and both
                // forward_load_reactor names are added and Centaur Thruster is removed.
                removeAllfromIgnoreChildrenList ("1st_stage" );

                removeAllfromIgnoreChildrenList ("solid_01" );
                removeAllfromIgnoreChildrenList ("solid_01 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_1" );

                removeAllfromIgnoreChildrenList ("solid_02" );
                removeAllfromIgnoreChildrenList ("solid_02 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_2" );

                removeAllfromIgnoreChildrenList ("solid_03" );
                removeAllfromIgnoreChildrenList ("solid_03 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_3" );

                removeAllfromIgnoreChildrenList ("solid_04" );
                removeAllfromIgnoreChildrenList ("solid_04 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_4" );

                removeAllfromIgnoreChildrenList ("solid_05" );
                removeAllfromIgnoreChildrenList ("solid_05 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_5" );

                removeAllfromIgnoreChildrenList ("Liquid Thrusters" );
                removeAllfromIgnoreChildrenList ("liquid_01 Thruster" );
                removeAllfromIgnoreChildrenList ("liquid_02 Thruster" );

                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                addOncetoIgnoreChildrenList ("fairing_left" );
                addOncetoIgnoreChildrenList ("fairing_right" );
                addOncetoIgnoreChildrenList ("forward_load_reactor_L" );
                addOncetoIgnoreChildrenList ("forward_load_reactor_R" );

                removeAllfromIgnoreChildrenList ("Centaur Thruster" );
                removeAllfromIgnoreChildrenList ("Atlas Thruster" );
                removeAllfromIgnoreChildrenList ("Thruster" );
                removeAllfromIgnoreChildrenList ("Orange Outer" );
                removeAllfromIgnoreChildrenList ("Thruster Smoke" );
                removeAllfromIgnoreChildrenList ("fire smoke" );
                removeAllfromIgnoreChildrenList ("white smoke" );
                removeAllfromIgnoreChildrenList ("Thruster (1)" );
                removeAllfromIgnoreChildrenList ("Thruster (2)" );
                removeAllfromIgnoreChildrenList ("Thruster (3)" );
                removeAllfromIgnoreChildrenList ("Thruster (4)" );
                removeAllfromIgnoreChildrenList ("Thruster (5)" );
                removeAllfromIgnoreChildrenList ("Thruster (6)" );
                addOncetoIgnoreChildrenList ("Thruster_Collider" );
                addOncetoIgnoreChildrenList ("Gantry_Collider" );
                removeAllfromIgnoreChildrenList ("Gantry Smoke" );
                removeAllfromIgnoreChildrenList ("Gantry_Atlas" );
                removeAllfromIgnoreChildrenList ("Tunnel Smoke" );

                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-30 ));
            }
            else if( Globals.Instance.currRocketStage == 4) {


                // Stage 4 adds 1st_stage, every solid booster name (body, thruster, fan) and both
                // liquid thrusters. The Liquid Thrusters group and 2nd_stage_centaur stay off the
                // list.
                addOncetoIgnoreChildrenList ("1st_stage" );

                addOncetoIgnoreChildrenList ("solid_01" );
                addOncetoIgnoreChildrenList ("solid_01 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_1" );

                addOncetoIgnoreChildrenList ("solid_02" );
                addOncetoIgnoreChildrenList ("solid_02 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_2" );

                addOncetoIgnoreChildrenList ("solid_03" );
                addOncetoIgnoreChildrenList ("solid_03 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_3" );

                addOncetoIgnoreChildrenList ("solid_04" );
                addOncetoIgnoreChildrenList ("solid_04 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_4" );

                addOncetoIgnoreChildrenList ("solid_05" );
                addOncetoIgnoreChildrenList ("solid_05 Thruster" );
                addOncetoIgnoreChildrenList ("thruster_fan_5" );

                removeAllfromIgnoreChildrenList ("Liquid Thrusters" );
                addOncetoIgnoreChildrenList ("liquid_01 Thruster" );
                addOncetoIgnoreChildrenList ("liquid_02 Thruster" );

                removeAllfromIgnoreChildrenList ("2nd_stage_centaur" );
                addOncetoIgnoreChildrenList ("fairing_left" );
                addOncetoIgnoreChildrenList ("fairing_right" );
                addOncetoIgnoreChildrenList ("forward_load_reactor_L" );
                addOncetoIgnoreChildrenList ("forward_load_reactor_R" );

                removeAllfromIgnoreChildrenList ("Centaur Thruster" );
                removeAllfromIgnoreChildrenList ("Atlas Thruster" );
                removeAllfromIgnoreChildrenList ("Thruster" );
                removeAllfromIgnoreChildrenList ("Orange Outer" );
                removeAllfromIgnoreChildrenList ("Thruster Smoke" );
                removeAllfromIgnoreChildrenList ("fire smoke" );
                removeAllfromIgnoreChildrenList ("white smoke" );
                removeAllfromIgnoreChildrenList ("Thruster (1)" );
                removeAllfromIgnoreChildrenList ("Thruster (2)" );
                removeAllfromIgnoreChildrenList ("Thruster (3)" );
                removeAllfromIgnoreChildrenList ("Thruster (4)" );
                removeAllfromIgnoreChildrenList ("Thruster (5)" );
                removeAllfromIgnoreChildrenList ("Thruster (6)" );
                addOncetoIgnoreChildrenList ("Thruster_Collider" );
                addOncetoIgnoreChildrenList ("Gantry_Collider" );
                removeAllfromIgnoreChildrenList ("Gantry Smoke" );
                removeAllfromIgnoreChildrenList ("Gantry_Atlas" );
                removeAllfromIgnoreChildrenList ("Tunnel Smoke" );

                // z goes to -50 at stage 4, not -40; the steps are 10, 20, 30, then 50.
                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-50 ));
            }
        }

     //#######################################################################


       if( Globals.Instance.currModel == "DeltaIIHeavy_model") {


            // This model sets position, not rotation: local_position in automatic mode and
            // manual_local_position in manual mode. Both are read in manual mode, but only the
            // second is kept.
            Vector3 newLocalPos = jsonObjectToVector3(spacecraftData.GetField("local_position"));

            if( Globals.Instance.isManualMode == true ) {
                newLocalPos = jsonObjectToVector3( spacecraftData.GetField( "manual_local_position" ) );
            }

            // The chained assignment stores one Vector3 in both go's localPosition and the
            // trackablePosition field, so the two agree after every call.
            go.transform.localPosition = trackablePosition = newLocalPos;

            rocketShadowVisible = false;

            // Stage 0 puts the pad layout back: smoke objects off, gantry and hose placed at fixed
            // local values, thruster collider at y -21.3, and the rocket_anim flags reset.
            if( Globals.Instance.currRocketStage == 0) {

                addOncetoIgnoreChildrenList ("Delta_Tunnel Smoke" );
                addOncetoIgnoreChildrenList ("tunnel fire" );
                addOncetoIgnoreChildrenList ("Delta_Thruster" );
                addOncetoIgnoreChildrenList ("Delta_Gantry Smoke" );

                go.transform.Find("Delta_Tunnel Smoke").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke").gameObject.SetActive( false );

                // hose_01 is turned to -60 on z inside Gantry_Messenger, and the gantry itself is
                // placed at y -28.58716 under go.
                go.transform.Find("Gantry_Messenger").Find("hose_01").localRotation = Quaternion.Euler(new Vector3(0, 0, -60));
                go.transform.Find("Gantry_Messenger").localPosition =new Vector3(0, -28.58716f, 0) ;
                go.transform.Find("Delta_Thruster Collider").localPosition = new Vector3(0, -21.3f, 0) ;

                // Only the first animation is left available and anim1_out is cleared, so a
                // repeated stage 0 call returns these flags to the same starting state.
                rocket_anim1_out = false;
                rocket_anim1_available = true;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = false;

                resetDeltaIIHeavyStage1ParticleFades( go );

            }
            else if( Globals.Instance.currRocketStage == 1 ) {

                // Stage 1 switches off both colliders and lists them; no later stage of this model
                // switches them on again.
                go.transform.Find("Delta_Gantry Collider").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider" );

                // The Delta-K and PAM thrusters are reached under _root/stage_02 and
                // _root/stage_03 and switched off.
                go.transform.Find("_root").Find("stage_02").Find("Delta-K thruster").gameObject.SetActive( false );
                go.transform.Find("_root").Find("stage_03").Find("PAM thruster").gameObject.SetActive( false );


                addOncetoIgnoreChildrenList ("PAM thruster" );
                addOncetoIgnoreChildrenList ("Delta-K thruster" );
                removeAllfromIgnoreChildrenList ("Delta_Thruster" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_01)" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_02)" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_03)" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_07)" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_08)" );
                removeAllfromIgnoreChildrenList ("Thruster (solid_09)" );
                removeAllfromIgnoreChildrenList ("Thruster (center)" );

                // Delta_Thruster is switched on before its three Poofy children are switched off.
                // The children stay hidden because a child with activeSelf false stays inactive
                // under an active parent.
                go.transform.Find("_root").Find("Delta_Thruster").gameObject.SetActive( true );
                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_04)" );
                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_05)" );
                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_06)" );

                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive( false );

                // Gantry_Messenger gets fadeChildren with 1, 0 and .1, the first two values in the
                // reverse order of the ATLAS V551 gantry call in its stage 0.
                StartCoroutine(fadeChildren(go.transform.Find("Gantry_Messenger").gameObject, 1f, 0f, .1f));



            }
            else if( Globals.Instance.currRocketStage == 2) {

                // Stage 2 repeats stage 1's Delta-K, PAM and Poofy switch-off, then turns on
                // Delta_Liquid Thruster under _root/stage_03 and takes it off the list.
                go.transform.Find("_root").Find("stage_02").Find("Delta-K thruster").gameObject.SetActive( false );
                go.transform.Find("_root").Find("stage_03").Find("PAM thruster").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList ("PAM thruster" );
                addOncetoIgnoreChildrenList ("Delta-K thruster" );

                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_04)" );
                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_05)" );
                addOncetoIgnoreChildrenList ("Poofy Thruster (solid_06)" );

                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive( false );


                removeAllfromIgnoreChildrenList( "Delta_Liquid Thruster" );
                go.transform.Find("_root").Find("stage_03").Find("Delta_Liquid Thruster").gameObject.SetActive( true );



            }
            else if( Globals.Instance.currRocketStage == 3) {

                // Stages 3, 4 and 5 only hide the three Poofy thrusters again, with stage 5 also
                // listing Delta-K thruster. They put back nothing that stages 1 and 2 removed.
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_04)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_05)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_06)" );

                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive( false );


            }
            else if( Globals.Instance.currRocketStage == 4) {

                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_04)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_05)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_06)" );

                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive( false );

            }
            else if( Globals.Instance.currRocketStage == 5 ) {

                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_04)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_05)" );
                addOncetoIgnoreChildrenList( "Poofy Thruster (solid_06)" );

                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_04)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_05)").gameObject.SetActive( false );
                go.transform.Find("_root").Find("Delta_Thruster").Find("Poofy Thruster (solid_06)").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Delta-K thruster" );


            }
         }


         //#######################################################################

         if( Globals.Instance.currModel == "DeltaII_model") {

             // Logged on every DeltaII call, before any stage check.
             Debug.Log("  %%%%%  - activateParticleSystems for DeltaII_model");

            // Manual mode subtracts 90 from y. As with ATLAS_V551, automatic mode keeps
            // manual_local_rotation because local_rotation is not read here.
            if( Globals.Instance.isManualMode )
                newLocalRot = new Vector3( newLocalRot.x, newLocalRot.y - 90, newLocalRot.z );

            rocketShadowVisible = false;

            // All five stage branches switch off and list both colliders, both smoke objects and
            // ShadowBlob, and list tunnel fire and Delta_Thruster. They differ in the flame group
            // (Orange Outer, fire smoke, white smoke), the three solid thrusters,
            // Delta_K_thruster, Delta_liquid thruster, Gantry_Messenger and rotation.
            if( Globals.Instance.currRocketStage == 0 ) {

                // Runs first in stage 0, before any child is switched off.
                resetDeltaIIStage1ParticleFades( go );

                go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)" );

                addOncetoIgnoreChildrenList( "Delta_Tunnel Smoke (1)" );
                addOncetoIgnoreChildrenList( "tunnel fire" );

                addOncetoIgnoreChildrenList( "Delta_Thruster" );

                addOncetoIgnoreChildrenList( "Delta_Gantry Smoke (1)" );

                go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Orange Outer" );
                addOncetoIgnoreChildrenList( "fire smoke" );
                addOncetoIgnoreChildrenList( "white smoke" );

                addOncetoIgnoreChildrenList( "Delta_solid_01 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_02 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_03 thruster" );

                  // Delta_K_thruster sits under _root/stage_02 and Delta_liquid thruster under
                  // _root/stage_01. Only stage 0 switches them off; later stages change their list
                  // entries, not their active state.
                  go.transform.Find("_root").Find("stage_02").Find("Delta_K_thruster").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "Delta_K_thruster" );

                   go.transform.Find("_root").Find("stage_01").Find("Delta_liquid thruster").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "Delta_liquid thruster" );
               // ShadowBlob must sit directly under go, or Find returns null and the chain throws.
               go.transform.Find("ShadowBlob").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "ShadowBlob" );

                // Same flag reset as in the DeltaIIHeavy stage 0, leaving only the first animation
                // available.
                rocket_anim1_out = false;
                rocket_anim1_available = true;
                rocket_anim2_available = false;
                rocket_anim3_available = false;
                rocket_anim4_available = false;

                // Stage 0 gets the rotation with no z override.
                go.transform.localRotation = Quaternion.Euler( newLocalRot );

            }
            else if( Globals.Instance.currRocketStage == 1 ) {

                go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)" );

                addOncetoIgnoreChildrenList( "Delta_Tunnel Smoke (1)" );
                addOncetoIgnoreChildrenList( "tunnel fire" );

                addOncetoIgnoreChildrenList( "Delta_Thruster" );

                addOncetoIgnoreChildrenList( "Delta_Gantry Smoke (1)" );

                go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive( false );

               // Stage 1 is the only DeltaII stage that takes the flame group and the three solid
               // thrusters off the list; stage 2 puts them back.
               removeAllfromIgnoreChildrenList( "Orange Outer" );
                removeAllfromIgnoreChildrenList( "fire smoke" );
                removeAllfromIgnoreChildrenList( "white smoke" );

               removeAllfromIgnoreChildrenList( "Delta_solid_01 thruster" );
               removeAllfromIgnoreChildrenList( "Delta_solid_02 thruster" );
               removeAllfromIgnoreChildrenList( "Delta_solid_03 thruster" );

               // Stage 1 lists Delta_K_thruster and unlists Delta_liquid thruster; stage 2 unlists
               // both. Stages 3 and 4 unlist Delta_K_thruster and list Delta_liquid thruster.
               addOncetoIgnoreChildrenList( "Delta_K_thruster" );
              removeAllfromIgnoreChildrenList( "Delta_liquid thruster" );
               go.transform.Find("ShadowBlob").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "ShadowBlob" );

                // Gantry_Messenger is listed in stages 1 to 4 but never in stage 0.
                addOncetoIgnoreChildrenList( "Gantry_Messenger" );

                // As in ATLAS_V551, z is replaced with -10, -20, -30 or -40 for stages 1 to 4; for
                // example, manual (0, 180, 0) becomes (0, 90, -10) here.
                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-10 ));
            }
            else if( Globals.Instance.currRocketStage == 2 ) {

                go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)" );

                addOncetoIgnoreChildrenList( "Delta_Tunnel Smoke (1)" );
                addOncetoIgnoreChildrenList( "tunnel fire" );

                addOncetoIgnoreChildrenList( "Delta_Thruster" );

                addOncetoIgnoreChildrenList( "Delta_Gantry Smoke (1)" );

                go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Orange Outer" );
                addOncetoIgnoreChildrenList( "fire smoke" );
                addOncetoIgnoreChildrenList( "white smoke" );

                addOncetoIgnoreChildrenList( "Delta_solid_01 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_02 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_03 thruster" );

                removeAllfromIgnoreChildrenList( "Delta_K_thruster" );

                removeAllfromIgnoreChildrenList( "Delta_liquid thruster" );
                go.transform.Find("ShadowBlob").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "ShadowBlob" );
                
                addOncetoIgnoreChildrenList( "Gantry_Messenger" );

                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-20 ));

            }
            else if( Globals.Instance.currRocketStage == 3) {

                go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)" );

                addOncetoIgnoreChildrenList( "Delta_Tunnel Smoke (1)" );
                addOncetoIgnoreChildrenList( "tunnel fire" );

                addOncetoIgnoreChildrenList( "Delta_Thruster" );

                addOncetoIgnoreChildrenList( "Delta_Gantry Smoke (1)" );

                go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Orange Outer" );
                addOncetoIgnoreChildrenList( "fire smoke" );
                addOncetoIgnoreChildrenList( "white smoke" );

                addOncetoIgnoreChildrenList( "Delta_solid_01 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_02 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_03 thruster" );

                removeAllfromIgnoreChildrenList( "Delta_K_thruster" );

                // From stage 3 on, Delta_liquid thruster goes back on the list while
                // Delta_K_thruster stays off it.
                addOncetoIgnoreChildrenList( "Delta_liquid thruster" );
                go.transform.Find("ShadowBlob").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "ShadowBlob" );
                
                addOncetoIgnoreChildrenList( "Gantry_Messenger" );

                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-30 ));

            }
            else if( Globals.Instance.currRocketStage == 4 ) {

                go.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false );
                go.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false );
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)" );
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)" );

                addOncetoIgnoreChildrenList( "Delta_Tunnel Smoke (1)" );
                addOncetoIgnoreChildrenList( "tunnel fire" );

                addOncetoIgnoreChildrenList( "Delta_Thruster" );

                addOncetoIgnoreChildrenList( "Delta_Gantry Smoke (1)" );

                go.transform.Find("Delta_Tunnel Smoke (1)").gameObject.SetActive( false );
                go.transform.Find("Delta_Gantry Smoke (1)").gameObject.SetActive( false );

                addOncetoIgnoreChildrenList( "Orange Outer" );
                addOncetoIgnoreChildrenList( "fire smoke" );
                addOncetoIgnoreChildrenList( "white smoke" );

                addOncetoIgnoreChildrenList( "Delta_solid_01 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_02 thruster" );
                addOncetoIgnoreChildrenList( "Delta_solid_03 thruster" );

                removeAllfromIgnoreChildrenList( "Delta_K_thruster" );

                addOncetoIgnoreChildrenList( "Delta_liquid thruster" );
                go.transform.Find("ShadowBlob").gameObject.SetActive( false );
                addOncetoIgnoreChildrenList( "ShadowBlob" );
                
                addOncetoIgnoreChildrenList( "Gantry_Messenger" );

                // Stage 4 ends the DeltaII sequence at z -40, one step of 10 past stage 3.
                go.transform.localRotation = Quaternion.Euler( new Vector3( newLocalRot.x, newLocalRot.y ,-40 ));

            }
        }
    }
    #endregion



 }
