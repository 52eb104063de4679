/*
 * Switches the spacecraft viewer between its tracked AR view and a manual view, moving the current
 * model between two parents and placing it from the spacecraft's JSON entry. setManualMode reads
 * Globals.Instance (currMode, currModel, modelType, currRocketStage) and flips
 * Globals.Instance.isManualMode itself, so each call goes the opposite way from the last one.
 * Entering manual mode reparents the model under manualMode_R, applies the manual_local_* fields
 * of spacecraftData, snaps ARCamera to a fixed pose and turns off the image target's tracking and
 * model scripts, then applies per-model camera, light and rocket-stage settings. Leaving it calls
 * resetManualMode first, puts the model back under defaultTarget with the local_* fields, and
 * re-enables tracking. Both directions end by recomputing zoomClampSize from the main camera's
 * final depth.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class S3D_buildlist : MonoBehaviour {

    /// <summary>
    /// Takes no arguments: the direction comes from Globals.Instance.isManualMode.
    /// Globals.Instance.currRocketStage selects placements, tilts and which child names are passed
    /// to addOncetoIgnoreChildrenList or removeAllfromIgnoreChildrenList. A model name that none of
    /// the else-if chains lists gets only the generic placement and lighting.
    /// </summary>
    public void setManualMode()
    {
        GameObject btnmanualMode;

        // Refuses the toggle for Atlas V551 and Delta II Heavy rockets in the Scene mode at any
        // stage other than 0: the coroutine shows a message for 5 seconds and the method returns
        // before changing any state. The test is a substring match, so "DeltaII_model" does not
        // contain "DeltaIIHeavy" and is not blocked, and if btn_manualMode cannot be found the
        // toggle goes ahead.
        if (Globals.Instance.currMode=="Scene" && (Globals.Instance.currModel.Contains("ATLAS_V551")||Globals.Instance.currModel.Contains("DeltaIIHeavy")) )
        {
            btnmanualMode = GameObject.Find("btn_manualMode");

            if (btnmanualMode != null && Globals.Instance.currRocketStage!=0)
            {
                StartCoroutine(displayARManMessage(5f));
                return;
            }
        }

        // Looked up by name on every call; GameObject.Find only returns active objects and gives
        // null when none matches.
        shadowPlane=GameObject.Find("ShadowPlane");

        Vector3 manual_local_rot;
        // Read once here and used by both branches; in the manual branch the Delta II Heavy, Delta
        // II and Atlas V551 cases shift its y by -90 before building tilted rotations from it.
        manual_local_rot = jsonObjectToVector3(spacecraftData.GetField("manual_local_rotation"));

        if (Globals.Instance.isManualMode){ //currently manual mode - will switch to AR mode

            // The flag is cleared and the camera restored through resetManualMode before the model
            // is moved back.
            Globals.Instance.isManualMode = false;
            resetManualMode();
            
            print("###----------------------------------Globals.Instance.isManualMode is now: " + Globals.Instance.isManualMode); 

            // The chevron moves down 75 units here and up 75 when entering manual mode, so its
            // position stays consistent only while calls alternate, which the isManualMode flag
            // keeps.
            chevron.transform.position =  new Vector2(chevron.transform.position.x, chevron.transform.position.y-75) ;
            
            // Default lights for AR mode; the per-model chain further down overrides them for
            // several models.
            mainLight.intensity= 1f;
            manualLight.intensity= 0f;

            btnmanualMode=GameObject.Find("btn_manualMode");
            GameObject imgManaulMode;

            // The path wrapper/img_wrapper/Image must exist under btn_manualMode; its colour is
            // set to activeColor in both directions.
            imgManaulMode=btnmanualMode.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject;
            imgManaulMode.GetComponent<Image>().color = activeColor;

            // manualMode_T is reset in world space and turned 90 degrees about y, and manualMode_R
            // loses its rotation, including the 180 degrees the Rover case gives it on entering
            // manual mode.
            manualMode_T.transform.position = new Vector3(0, 0, 0);
            manualMode_T.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            manualMode_R.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

            // On entering manual mode the model was reparented under manualMode_R, so it is found
            // there by the name in currModel.
            GameObject manualModel = manualMode_R.transform.Find(Globals.Instance.currModel).gameObject;//manual model is current model for given mode
            print("~!~!~!~!!~  manualModel: " + manualModel);
            isFlipped = false;
            if(manualModel==null){
                print("manualModel from " + Globals.Instance.currModel + " is NULL.  -- Globals.Instance.modelType: " + Globals.Instance.modelType);
            }else{
                print("manualModel from " + Globals.Instance.currModel + " is NOT!!!! NULL.  -- Globals.Instance.modelType: " + Globals.Instance.modelType);
            }
            // Launch vehicles go back under defaultTarget's rockets_T child, everything else
            // directly under defaultTarget. SetParent keeps the world pose, so the local values
            // set next are what actually place the model.
            if (Globals.Instance.modelType == "Launch") { 
                manualModel.transform.SetParent(defaultTarget.transform.FindChild("rockets_T").transform);
            }else{
                manualModel.transform.SetParent(defaultTarget.transform);
            }
            print("AAAA-1  manualModel.transform.localScale: ("+manualModel.transform.localScale.x + ", "+manualModel.transform.localScale.y + ", "+manualModel.transform.localScale.z+")");
            // AR placement comes from the local_position and local_scale fields of spacecraftData,
            // replacing the manual_local_* values applied on entering manual mode.
            manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("local_position"));
            manualModel.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("local_scale"));
            print("AAAA-2  manualModel.transform.localScale: ("+manualModel.transform.localScale.x + ", "+manualModel.transform.localScale.y + ", "+manualModel.transform.localScale.z+")");

            // This is a world rotation built from local_rotation; the Rover is skipped because its
            // pose is set through rover_wrapper below, and roverFlipped is only cleared for
            // non-Rover models.
            if ( !(Globals.Instance.currModel == "Rover_model") ) {
                manualModel.transform.rotation = Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField("local_rotation")));
                roverFlipped=false;
            }
            // Tracking is switched back on and manualModelCtrl enabled, while myModelInstantiator
            // stays off in both directions.
            defaultTarget.GetComponent<Vuforia.ImageTargetBehaviour>().enabled = true; //after Globals.Instance.isManualMode is set to false, we need to vuforia to be tracking an active target
            defaultTarget.GetComponent<manualModelCtrl>().enabled = true;
            defaultTarget.GetComponent<myModelInstantiator>().enabled = false;//disable the Model Selector to hide all of the models
            GameObject modelToActiveChildren;
            // The same object is looked up again by name, under rocket_T for launch vehicles and
            // under defaultTarget otherwise, and handed to activateChildren with false.
            if (Globals.Instance.modelType == "Launch") {
                modelToActiveChildren = rocket_T.transform.Find(manualModel.name).gameObject;
            } else {
                modelToActiveChildren = defaultTarget.transform.Find(manualModel.name).gameObject;
            }
            activateChildren(modelToActiveChildren, false);
            // Shadows are handled here only for non-launch models other than Rover_model and
            // MER_model. SMAP_model turns its radar shadow renderer off and its bus shadow
            // renderer on; other names enable a ShadowBlob child unless they contain DSN, SMAP or
            // MODY. Since SMAP_model is caught first, the SMAP substring test only affects other
            // names containing SMAP.
            if(Globals.Instance.modelType!= "Launch" && Globals.Instance.currModel!= "Rover_model" && Globals.Instance.currModel!= "MER_model"){
                print("--------------------  Setting ShadowBlob for model " + Globals.Instance.currModel + " to active for AR Mode");
                if( Globals.Instance.currModel== "SMAP_model"){
                    isFlipped=false;
                    manualModel.transform.FindChild("_root").transform.FindChild("arm_etc").transform.FindChild("radarShadow").transform.GetComponent<MeshRenderer>().enabled = false;
                    manualModel.transform.FindChild("_root").transform.FindChild("arm_etc").transform.FindChild("busShadow").transform.GetComponent<MeshRenderer>().enabled = true;
                }else if( !Globals.Instance.currModel.Contains("DSN") && !Globals.Instance.currModel.Contains("SMAP") && !Globals.Instance.currModel.Contains("MODY")){
                    print("Globals.Instance.currModel: "+Globals.Instance.currModel);
                    modelToActiveChildren.transform.FindChild("ShadowBlob").transform.gameObject.SetActive(true);
                }
            }
            // The wrapper's rotation is zeroed before reparenting, so the world-pose-keeping
            // SetParent stores the model against an unrotated wrapper; turning the wrapper to -90
            // degrees about y afterwards carries the model with it, and the model itself is laid
            // at -90 about x. The Rotate animation object is then set to run forward.
            if (Globals.Instance.currModel == "Rover_model"){
                GameObject roverWrapperObj = defaultTarget.transform.FindChild("rover_wrapper").gameObject;
                roverWrapperObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                modelToActiveChildren.transform.SetParent(roverWrapperObj.transform);
                roverWrapperObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                modelToActiveChildren.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
                TraditionalAnimationObj rotateMer = animObjs["Rotate"] as TraditionalAnimationObj;
                rotateMer.forward = true;
            }
            // Delta II Heavy keeps mainLight at 1 and manualLight at 0 from above and only adds
            // fill lights. Stage 0 applies manual_local_rotation and manual_local_position
            // unchanged; stages 1 to 5 keep its x and y and tilt z by -10 per stage, e.g.
            // manual_local_rotation (0, 90, 0) at stage 3 gives Euler (0, 90, -30). These
            // localRotation values replace the world rotation set above.
            if (Globals.Instance.currModel=="DeltaIIHeavy_model"){
                mainFillLight_1.intensity= 0.89f;
                mainFillLight_2.intensity= 0.74f;
                mainFillLight_3.intensity= 0.35f;       
                // Each stage passes its own set of child names to addOncetoIgnoreChildrenList:
                // stage 1 leaves out the Delta thrusters and the thruster collider that stages 0
                // and 2 list, only stage 0 lists Delta_Liquid Thruster, and stages 3 to 5 add
                // nothing.
                if (Globals.Instance.currRocketStage==0){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Thruster");
                    addOncetoIgnoreChildrenList("Delta_Liquid Thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_06 thruster");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    manualModel.transform.localRotation = Quaternion.Euler(manual_local_rot);
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                }else if (Globals.Instance.currRocketStage==1){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    // Stage 1 also replaces the position with a fixed (0, 0.54, 0); stages 2 to 5
                    // keep the local_position applied above.
                    manualModel.transform.localPosition = new Vector3(0, 0.54f, 0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -10));
                }else if (Globals.Instance.currRocketStage==2){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_06 thruster");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -20));
                }else if (Globals.Instance.currRocketStage==3){
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -30));
                }else if (Globals.Instance.currRocketStage==4){
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -40));
                }else if (Globals.Instance.currRocketStage==5){
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -50));
                }
            }else if (Globals.Instance.currModel == "Cassini_model") { 
                // Cassini, Aquarius, Hubble, Juno, DESDynI, Dawn and SMAP swap to the manual light
                // at full strength, and Cassini also zeroes the three fill lights. MRO instead
                // gets a fixed local rotation of (0, 180, 180), and DSN_70M dims the main light to
                // 0.4. Each model takes at most one branch of this chain.
                mainLight.intensity = 0f;
                manualLight.intensity = 1f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;
            }else if(Globals.Instance.currModel== "MRO_model"){
                manualModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 180));
            }else if (Globals.Instance.currModel== "DSN_70M_model"){
                mainLight.intensity= 0.4f;
                manualLight.intensity= 0f;
            }else if (Globals.Instance.currModel== "Aquarius_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else if (Globals.Instance.currModel== "Hubble_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else if (Globals.Instance.currModel== "Juno_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else if(Globals.Instance.currModel=="DESDynI_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else if(Globals.Instance.currModel=="Dawn_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else if(Globals.Instance.currModel=="SMAP_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 1f;
            }else{
                // Any other model, including Rover_model and launch vehicles other than Delta II
                // Heavy, goes back to the AR light defaults.
                mainLight.intensity= 1f;
                manualLight.intensity= 0f;
            }
            // trackablePosition takes the final local position, after every override above.
            trackablePosition = manualModel.transform.localPosition;
            print("%%%%%%%%%%% -- activateParticleSystems called from setManualMode AAA");
            // Particle systems are handed to activateParticleSystems after placement, in both
            // directions.
            activateParticleSystems(manualModel);
            // Unlike the block at the top, this runs for every model except SMAP_model, including
            // launch vehicles and rovers, and only looks for a ShadowBlob that is a direct child
            // of the model; one that is not found is just logged.
            if (Globals.Instance.currModel!= "SMAP_model"){
                Transform shadowBlob = manualModel.transform.FindChild("ShadowBlob");
                if (shadowBlob != null){
                    shadowBlob.gameObject.SetActive(true);
                }else{
                    print("shadowBlob for model "+manualModel.name+" is NULL!!!");
                }
            }
        }else if (!Globals.Instance.isManualMode){ //in AR Mode - now change to manual mode
            // Entering manual mode: the flag is set first, the marker message is closed and the
            // chevron moves up 75 to balance the -75 of the other branch.
            Globals.Instance.isManualMode = true;
            print("Globals.Instance.isManualMode is now: " + Globals.Instance.isManualMode);
            markerMessageDisplay(false); //close marker message
            chevron.transform.position =  new Vector2(chevron.transform.position.x, chevron.transform.position.y+75) ;
            //snap ARCam to identity transform
            GameObject ARCam = GameObject.Find("ARCamera");
            // ARCamera is snapped to local (0, 0, -704) with no rotation; several models below
            // move it further along z, e.g. to -1430 for Delta II Heavy.
            ARCam.transform.localPosition = new Vector3(0, 0, -704);

            ARCam.transform.localRotation = Quaternion.identity;
            // The rotation that resetManualMode restores on leaving manual mode is captured here
            // from mainCamera, after ARCamera's local rotation was cleared.
            ARCamInitRotation = mainCamera.transform.rotation; //*******always reset camera rotation after switching modes

            mainLight.intensity= 0f;
            manualLight.intensity= 1f;

            btnmanualMode=GameObject.Find("btn_manualMode");
            GameObject imgManaulMode;

            imgManaulMode=btnmanualMode.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject;
            imgManaulMode.GetComponent<Image>().color = activeColor;
            // manualMode_T is reset in local space with unit scale, and manualMode_R loses any
            // rotation before the model is added to it.
            manualMode_T.transform.localPosition = new Vector3(0, 0, 0);
            manualMode_T.transform.localScale = Vector3.one;
            manualMode_R.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            print("MMMMMMMM");
            GameObject manualModel;
            if (Globals.Instance.modelType == "Launch") {

                // Transform.FindChild returns null when nothing matches, hence the check before
                // taking gameObject.
                Transform launchModelTransform = rocket_T.transform.FindChild(Globals.Instance.currModel);
                manualModel = launchModelTransform != null ? launchModelTransform.gameObject : null;//manual model is current model for given mode

                if (manualModel == null) {
                    //launch info - workaround fix - for now - to get to the model
                    manualModel = GameObject.Find(Globals.Instance.currModel);
                    if (manualModel != null) {
                        print("modelToHide.parent: " + manualModel.transform.parent.gameObject.name);
                        activateChildren(manualModel, true);
                    }
                } else {
                    activateChildren(manualModel, true);
                }
            }else if(Globals.Instance.currModel == "Rover_model") {
                // The Rover was moved into rover_wrapper when leaving manual mode, so it is taken
                // from there; the wrapper's rotation is cleared before the model leaves it.
                GameObject roverWrapperObj = defaultTarget.transform.FindChild("rover_wrapper").gameObject;
                roverWrapperObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                manualModel = roverWrapperObj.transform.FindChild(Globals.Instance.currModel).gameObject;//manual model is current model for given mode
            }else{
                print("PPPPPPPP Globals.Instance.currModel: "+Globals.Instance.currModel);
                // Other models are direct children of defaultTarget named after currModel.
                manualModel = defaultTarget.transform.FindChild(Globals.Instance.currModel).gameObject;//manual model is current model for given mode
                if(manualModel==null){
                    print("%%%%%%%%  Cannot find "+Globals.Instance.currModel+" model");
                }else{
                    print("%%%%%%%%%%%% Yes We Can find "+Globals.Instance.currModel+" model");
                }
                print("QQQQQQQQ");
            }
            print("OOOOOOOOOOO");
            // From here on the model lives under manualMode_R, which is where the AR branch looks
            // for it by currModel on the next toggle.
            manualModel.transform.SetParent(manualMode_R.transform); //move current model that we want toshow in manual mode to manualmode_R

            print("Manual Model: " + manualModel.name+"  -- parent: "+manualModel.transform.parent.name);
                
            // Position and scale are local to manualMode_R; the rotation is set as a world
            // rotation, and several cases below replace it with a localRotation.
            manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
            manualModel.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("manual_local_scale"));

            manualModel.transform.rotation = Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField("manual_local_rotation")));

            print("manual_local_position = "+manualModel.transform.localPosition+" should be: "+jsonObjectToVector3(spacecraftData.GetField("manual_local_position")));
            print("manual_localScale = "+manualModel.transform.localScale+" should be: "+jsonObjectToVector3(spacecraftData.GetField("manual_local_scale")));
            print("manual_local_rotation = "+manualModel.transform.rotation+" should be: "+Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField("manual_local_rotation"))));

            // All three components on defaultTarget are disabled while in manual mode; the AR
            // branch turns the first two back on.
            defaultTarget.GetComponent<Vuforia.ImageTargetBehaviour>().enabled = false;
            defaultTarget.GetComponent<manualModelCtrl>().enabled = false;
            defaultTarget.GetComponent<myModelInstantiator>().enabled = false;//turn off selector for models
            // Found again by name under manualMode_R and passed to activateChildren with true; the
            // Atlas V401 and PPOD cases rotate this object.
            GameObject modelToActiveChildren = manualMode_R.transform.Find(manualModel.name).gameObject;
            activateChildren(modelToActiveChildren, true);
            //custom fix for rockets to make them look more heroic in manual mode - the manual mode camera is often placed to close...
            //***********  DeltaIIHeavy  **********//
            if (Globals.Instance.currModel == "DeltaIIHeavy_model"){
                // Delta II Heavy: camera pulled back to z -1430, only the manual light on at 0.68,
                // and the y of manual_local_rot shifted by -90. Stage 0 sets no rotation, so it
                // keeps the manual_local_rotation applied above and the shift affects only stages
                // 1 to 5; e.g. manual_local_rotation (0, 90, 0) at stage 2 gives Euler (0, 0,
                // -20).
                ARCam.transform.localPosition = new Vector3(0, 6, -1430);
                mainLight.intensity= 0f;
                manualLight.intensity= 0.68f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;
                manual_local_rot = new Vector3(manual_local_rot.x, manual_local_rot.y-90, manual_local_rot.z);
                // The stage lists are the same as when leaving manual mode; stages 2 to 5 bring
                // the camera in to z -900, stage 2 lowers the model to y 0.25 and stages 3 to 5 to
                // y -0.1.
                if (Globals.Instance.currRocketStage == 0) {
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Thruster");
                    addOncetoIgnoreChildrenList("Delta_Liquid Thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_06 thruster");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                } else if (Globals.Instance.currRocketStage == 1) {
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    manualModel.transform.localPosition = new Vector3(0, 0.54f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -10));
                } else if (Globals.Instance.currRocketStage == 2) {
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Delta_Thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_06 thruster");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
                    addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
                    ARCam.transform.localPosition = new Vector3(0, 6, -900);
                    manualModel.transform.localPosition = new Vector3(0, 0.25f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -20));

                }else if (Globals.Instance.currRocketStage==3){
                    ARCam.transform.localPosition = new Vector3(0, 6, -900);
                    manualModel.transform.localPosition = new Vector3(0, -0.1f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -30));
                }else if (Globals.Instance.currRocketStage==4){
                    ARCam.transform.localPosition = new Vector3(0, 6, -900);
                    manualModel.transform.localPosition = new Vector3(0, -0.1f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -40));
                }else if (Globals.Instance.currRocketStage==5){
                    ARCam.transform.localPosition = new Vector3(0, 6, -900);
                    manualModel.transform.localPosition = new Vector3(0, -0.1f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -50));
                }
            //***********  DeltaII  **********//
            }else if (Globals.Instance.currModel == "DeltaII_model") {
                // Delta II: two colliders with the (1) suffix are switched off directly and
                // listed, and the camera goes to z -2330, which every stage from 0 to 4 sets
                // again. As with Delta II Heavy, the y rotation is shifted by -90 and stages 1 to
                // 4 tilt z by -10 per stage, while stage 0 keeps the manual position and rotation
                // from the JSON.
                print("~~~~~~~~~~~~~~~~~~~~~~~~~~~ 777 -- DII !!! -- Globals.Instance.currRocketStage: "+Globals.Instance.currRocketStage);
                manualModel.transform.Find("Delta_Thruster Collider (1)").gameObject.SetActive(false);
                addOncetoIgnoreChildrenList("Delta_Thruster Collider (1)");
                manualModel.transform.Find("Delta_Gantry Collider (1)").gameObject.SetActive(false);
                addOncetoIgnoreChildrenList("Delta_Gantry Collider (1)");
                ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                mainLight.intensity= 0f;
                manualLight.intensity= 0.68f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;
                manual_local_rot = new Vector3(manual_local_rot.x, manual_local_rot.y-90, manual_local_rot.z);
                // Stage 0 lists every thruster; stage 1 instead takes the four "Thruster
                // (solid_01)" entries and the liquid thruster off the list while still listing the
                // Delta_solid thrusters. Stages 2 to 4 list the solid thrusters again and take
                // only the liquid thruster, and from stage 3 also Delta_K_thruster, off the list.
                if (Globals.Instance.currRocketStage==0){
                    print("777 -- DII --STG_0");
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke (1)");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke (1)");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Thruster (solid_01)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (1)");
                    addOncetoIgnoreChildrenList("Delta_solid_01 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_02 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_03 thruster");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (2)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (3)");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_liquid thruster");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                }else if (Globals.Instance.currRocketStage==1){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke (1)");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke (1)");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    removeAllfromIgnoreChildrenList("Thruster (solid_01)");
                    removeAllfromIgnoreChildrenList("Thruster (solid_01) (1)");
                    addOncetoIgnoreChildrenList("Delta_solid_01 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_02 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_03 thruster");
                    removeAllfromIgnoreChildrenList("Thruster (solid_01) (2)");
                    removeAllfromIgnoreChildrenList("Thruster (solid_01) (3)");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider(1)");
                    removeAllfromIgnoreChildrenList("Delta_liquid thruster");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                    // Stage 1 lifts the model to y 0.35; stages 2 to 4 use 0.15.
                    manualModel.transform.localPosition = new Vector3(0, 0.35f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -10));
                }else if (Globals.Instance.currRocketStage==2){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke (1)");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke (1)");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Thruster (solid_01)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (1)");
                    addOncetoIgnoreChildrenList("Delta_solid_01 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_02 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_03 thruster");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (2)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (3)");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider(1)");
                    print("+++++++++++++++++1 Delta_liquid thruster.activeSelf: "+manualModel.transform.Find("_root").Find("stage_01").Find("Delta_liquid thruster").gameObject.activeSelf);
                    removeAllfromIgnoreChildrenList("Delta_liquid thruster");
                    // At stage 2 the liquid thruster at _root/stage_01 is also set active
                    // directly, besides being taken off the list; the prints around it log its
                    // activeSelf before and after.
                    manualModel.transform.Find("_root").Find("stage_01").Find("Delta_liquid thruster").gameObject.SetActive(true);
                    print("+++++++++++++++++2 Delta_liquid thruster.activeSelf: "+manualModel.transform.Find("_root").Find("stage_01").Find("Delta_liquid thruster").gameObject.activeSelf);
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -20));

                }else if (Globals.Instance.currRocketStage==3){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke (1)");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke (1)");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Thruster (solid_01)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (1)");
                    addOncetoIgnoreChildrenList("Delta_solid_01 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_02 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_03 thruster");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (2)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (3)");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider(1)");
                    removeAllfromIgnoreChildrenList("Delta_liquid thruster");
                    removeAllfromIgnoreChildrenList("Delta_K_thruster");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -30));
                }else if (Globals.Instance.currRocketStage==4){
                    addOncetoIgnoreChildrenList("Delta_Gantry Smoke (1)");
                    addOncetoIgnoreChildrenList("Delta_Tunnel Smoke (1)");
                    addOncetoIgnoreChildrenList("tunnel fire");
                    addOncetoIgnoreChildrenList("Thruster (solid_01)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (1)");
                    addOncetoIgnoreChildrenList("Delta_solid_01 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_02 thruster");
                    addOncetoIgnoreChildrenList("Delta_solid_03 thruster");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (2)");
                    addOncetoIgnoreChildrenList("Thruster (solid_01) (3)");
                    addOncetoIgnoreChildrenList("Delta_Thruster Collider(1)");
                    addOncetoIgnoreChildrenList("Delta_Gantry Collider(1)");
                    removeAllfromIgnoreChildrenList("Delta_liquid thruster");
                    removeAllfromIgnoreChildrenList("Delta_K_thruster");
                    addOncetoIgnoreChildrenList("ShadowBlob");
                    ARCam.transform.localPosition = new Vector3(0, 6, -2330);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -40));
                }
            //***********  Pegasus  **********//
            } else if (Globals.Instance.currModel == "PegasusXL_model") {
                // Pegasus XL: same camera and light setup as Delta II Heavy but no rotation
                // change; stage 1 keeps the JSON manual position, stages 2 to 4 use y 0.15, and
                // stages 3 and 4 bring the camera in to z -600.
                ARCam.transform.localPosition = new Vector3(0, 6, -1430);
                mainLight.intensity= 0f;
                manualLight.intensity= 0.68f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;

                if (Globals.Instance.currRocketStage == 1) {
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                }else if (Globals.Instance.currRocketStage==2){
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                }else if(Globals.Instance.currRocketStage==3){
                    ARCam.transform.localPosition = new Vector3(0, 6, -600);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                }else if(Globals.Instance.currRocketStage==4){
                    ARCam.transform.localPosition = new Vector3(0, 6, -600);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                }

            //***********  Atlas V401  **********//
            }else if (Globals.Instance.currModel=="ATLAS_V401_model"){
                // Atlas V401: the object found by name at 339 is turned 60 degrees about y as a
                // localRotation, replacing the rotation from manual_local_rotation; only stages 1
                // and 2 change the position.
                ARCam.transform.localPosition = new Vector3(0, 6, -1430);
                mainLight.intensity= 0f;
                manualLight.intensity= 0.68f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;

                modelToActiveChildren.transform.localRotation = Quaternion.Euler(new Vector3(0, 60, 0));
                if (Globals.Instance.currRocketStage == 1) {
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                    
                }else if (Globals.Instance.currRocketStage==2){
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                }

            //***********  Atlas V551  **********//
            }else if (Globals.Instance.currModel=="ATLAS_V551_model"){
                // Atlas V551: camera at z -1430 and y rotation shifted by -90. Stage 1 uses
                // manual_local_rot with its own z, stages 2 to 5 tilt z by -10, -20, -30 and -50,
                // and stages 3 to 5 bring the camera in to z -600. Stage 2 lists the colliders,
                // smoke and thrusters, and stage 4 takes Centaur Thruster off the list again.
                ARCam.transform.localPosition = new Vector3(0, 6, -1430);
                manual_local_rot = new Vector3(manual_local_rot.x, manual_local_rot.y-90, manual_local_rot.z);
                mainLight.intensity= 0f;
                manualLight.intensity= 0.68f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;
                if (Globals.Instance.currRocketStage == 1) {
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                    manualModel.transform.localRotation = Quaternion.Euler(manual_local_rot);
                }else if (Globals.Instance.currRocketStage==2){
                    addOncetoIgnoreChildrenList("Thruster_Collider");
                    addOncetoIgnoreChildrenList("Gantry_Collider");
                    addOncetoIgnoreChildrenList("Tunnel Smoke");
                    addOncetoIgnoreChildrenList("Gantry Smoke");
                    addOncetoIgnoreChildrenList("Atlas Thruster");
                    addOncetoIgnoreChildrenList("Centaur Thruster");
                    manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -10));
                }else if (Globals.Instance.currRocketStage==3){
                    ARCam.transform.localPosition = new Vector3(0, 6, -600);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -20));
                }else if (Globals.Instance.currRocketStage==4){
                    removeAllfromIgnoreChildrenList("Centaur Thruster");
                    Transform shadowCylinder = manualModel.transform.Find("");
                    ARCam.transform.localPosition = new Vector3(0, 6, -600);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -30));
                }else if (Globals.Instance.currRocketStage==5){
                    ARCam.transform.localPosition = new Vector3(0, 6, -600);
                    manualModel.transform.localPosition = new Vector3(0, 0.15f,0);
                    manualModel.transform.localRotation = Quaternion.Euler(new Vector3(manual_local_rot.x, manual_local_rot.y, -50));
                }

            //***********  PPOD  **********//
            }else if (Globals.Instance.currModel=="PPOD_model"){
                // PPOD: dim manual light at 0.23 and the object turned 180 degrees about y; stage
                // 2 shifts both the camera (x 100) and the model (-0.3, 0, -0.7) sideways.
                mainLight.intensity= 0f;
                manualLight.intensity= 0.23f;
                mainFillLight_1.intensity= 0f;
                mainFillLight_2.intensity= 0f;
                mainFillLight_3.intensity= 0f;

                modelToActiveChildren.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                if (Globals.Instance.currRocketStage == 1) {
                    ARCam.transform.localPosition = new Vector3(0, 6, -800);
                    manualModel.transform.localPosition = new Vector3(0, 0,0);                    
                }else if (Globals.Instance.currRocketStage==2){
                    ARCam.transform.localPosition = new Vector3(100, 6, -800);
                    manualModel.transform.localPosition = new Vector3(-0.3f, 0, -0.7f);
                }
            //***********  Rover  **********//
            }else if (Globals.Instance.currModel=="Rover_model"){ 
                // The Rover turns the whole manualMode_R 180 degrees about y instead of the model;
                // the AR branch sets it back to zero.
                manualMode_R.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            //***********  MRO  **********//
            }else if (Globals.Instance.currModel=="MRO_model"){
            //***********  Hubble  **********//
            }else if (Globals.Instance.currModel=="Hubble_model"){
                // Hubble only raises the camera to y 167; MRO keeps all the generic values.
                ARCam.transform.localPosition = new Vector3(0, 167, -890);
                
            }else if (Globals.Instance.currModel=="DSN_70M_model"){
                // Both DSN dishes dim the manual light to 0.4 and set their own camera distance;
                // the 34 m dish also raises the camera to y 90.
                mainLight.intensity= 0f;
                manualLight.intensity= 0.4f;
                manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                ARCam.transform.localPosition = new Vector3(0, 0, -1065);
            }else if (Globals.Instance.currModel=="DSN_34M_model"){
                mainLight.intensity= 0f;
                manualLight.intensity= 0.4f;
                manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
                ARCam.transform.localPosition = new Vector3(0, 90, -704);
            } else {
                // Models without a case get only the JSON manual position, the same value already
                // applied above.
                manualModel.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("manual_local_position"));
            }
            // Mirrors the AR-mode shadow block: for non-launch models other than Rover_model and
            // MER_model, SMAP_model hides both its radar and bus shadow renderers, and others
            // deactivate a direct ShadowBlob child if one exists.
            if(Globals.Instance.modelType!= "Launch" && Globals.Instance.currModel!= "Rover_model" && Globals.Instance.currModel!= "MER_model"){
                print("#################### Setting ShadowBlob for model " + Globals.Instance.currModel + " to inactive for Manual Mode");
                if( Globals.Instance.currModel== "SMAP_model"){
                    isFlipped=false;
                    print("1 IIIIIIIIIIIIIIIIII");
                    manualModel.transform.FindChild("_root").transform.FindChild("arm_etc").transform.FindChild("radarShadow").transform.GetComponent<MeshRenderer>().enabled = false;
                    manualModel.transform.FindChild("_root").transform.FindChild("arm_etc").transform.FindChild("busShadow").transform.GetComponent<MeshRenderer>().enabled = false;
                    print("2 IIIIIIIIIIIIIIIIII");
                }else{
                print("1 HHHHHHHHHHHHHHHHHH");
                    Transform shadowBlob = manualModel.transform.FindChild("ShadowBlob");
                    if (shadowBlob != null){
                        shadowBlob.gameObject.SetActive(false);
                    }else{
                        print("shadowBlob for model "+manualModel.name+" is NULL!!!");
                    }
                print("2 HHHHHHHHHHHHHHHHHH");
                }
            }
            print("%%%%%%%%%%% -- activateParticleSystems called from setManualMode BBB");
            activateParticleSystems(manualModel);
        }
        // zoomClampSize is 0.75 of mainCamera's local z after all camera moves in either branch,
        // e.g. a local z of -1430 gives -1072.5.
        zoomClampSize = 0.75f * mainCamera.transform.localPosition.z;
        print("~~~~~~~ setManualMode  -- zoomClampSize: "+zoomClampSize+"  --  mainCamera.transform.localPosition.z: "+mainCamera.transform.localPosition.z);
        print("BBB  End of  setManualMode()");
        
    }



    /// <summary>
    /// Puts the AR camera back where it stood before manual mode moved and turned it.
    /// </summary>
    public void resetManualMode()
    {
        // Applies to mainCamera's world position and rotation, while setManualMode sets ARCamera's
        // local ones; the rotation is the one setManualMode stored in ARCamInitRotation when
        // entering manual mode. It runs before the model is moved back to the target.
        mainCamera.transform.position = ARCamInitPositiion;
        mainCamera.transform.rotation = ARCamInitRotation;
    }
}
