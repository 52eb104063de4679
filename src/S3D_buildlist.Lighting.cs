/*
 * Sets up the scene lights, the model's pose and its ground shadow for one loaded model, choosing
 * a preset by the loaded GameObject's exact name. setLighting first calls activateChildren with
 * false and turns off AR_bottomLight_5. One branch of a long name chain then decides which lights
 * are on, their intensities and transforms, and the model's rotation. Most branches also call
 * PositionModelForRegularMode and place the shadow from fixed numbers or from spacecraftData
 * fields read through jsonObjectToVector3. Lights, light rigs and the shadow are shared fields,
 * and a branch leaves every value it does not assign as the previous call left it, so one model's
 * result can depend on which model came before. Names that match no preset fall into a default
 * branch with sub-presets that also restores the tracked position, and every path ends with
 * activateParticleSystems.
 */
using UnityEngine;
using EasyJSON;


public partial class S3D_buildlist : MonoBehaviour {

	/// <summary>
	/// Configures lights, pose and shadow for one model. modelLoaded must be non-null because its
	/// name is read at once. prefabShadow is used in most branches. Branches that read
	/// shadow_scale, shadow_position, local_rotation or local_scale need spacecraftData set for
	/// this model. Matching uses C# string equality, so it is case-sensitive, and a name with any
	/// extra suffix lands in the final else branch.
	/// </summary>
	public void setLighting(GameObject modelLoaded, GameObject prefabShadow) {
		
		// Logs the name that the branch chain below will compare against.
		Debug.Log ("Checking obj.name before lights and positioning: " + modelLoaded.name);
		// Called with false before any light or transform is changed, so its effect on the
		// children comes ahead of every preset below.
		activateChildren (modelLoaded, false);
		
		// No branch below enables this light again. The DeltaIIHeavy, PPOD and default branches
		// only disable it once more, so it is off after every call, and the intensity the default
		// branch gives it stays unused while it is off.
		AR_bottomLight_5.GetComponent<Light>().enabled = false;
		// Names are compared one at a time and the first exact match wins. A new preset needs its
		// own else-if ahead of the final else, which otherwise catches the name.
		if (modelLoaded.name == "DeltaIIHeavy_model") {
			
			// Only the enabled flags of the AR lights are cleared here. Their intensities keep
			// whatever the last preset assigned.
			AR_topLight_1.GetComponent<Light>().enabled = false;
			AR_topLight_2.GetComponent<Light>().enabled = false;			
			AR_topLight_3.GetComponent<Light>().enabled = false;
			AR_topLight_4.GetComponent<Light>().enabled = false;
			AR_bottomLight_1.GetComponent<Light>().enabled = false;
			AR_bottomLight_2.GetComponent<Light>().enabled = false;
			AR_bottomLight_3.GetComponent<Light>().enabled = false;
			AR_bottomLight_4.GetComponent<Light>().enabled = false;
			AR_bottomLight_5.GetComponent<Light>().enabled = false;
			
			// The three fill lights only receive intensities here, and their enabled flags are
			// left alone. Whether they shine depends on earlier calls, such as the Aquarius,
			// Explorer_1, Hubble or default branches that disable them.
			mainLight.intensity = 0.7f;
			mainFillLight_1.intensity = 0.89f;
			mainFillLight_2.intensity = 0.74f;
			mainFillLight_3.intensity = 0.35f;
			
			// This preset uses a fixed uniform shadow scale instead of the JSON shadow_scale, and
			// leaves the shadow's position and rotation unchanged.
			prefabShadow.transform.localScale = new Vector3 (0.8989f, 0.8989f, 0.8989f);
			
			PositionModelForRegularMode (modelLoaded);
			
			// Assigned after PositionModelForRegularMode, so this 0.05 scale is the one that
			// remains even if that call sets localScale.
			modelLoaded.transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);

			} else if (modelLoaded.name == "PPOD_model") {	
			
			AR_topLight_1.GetComponent<Light>().enabled = false;
			AR_topLight_2.GetComponent<Light>().enabled = false;			
			AR_topLight_3.GetComponent<Light>().enabled = false;
			AR_topLight_4.GetComponent<Light>().enabled = false;
			AR_bottomLight_1.GetComponent<Light>().enabled = false;
			AR_bottomLight_2.GetComponent<Light>().enabled = false;
			AR_bottomLight_3.GetComponent<Light>().enabled = false;
			AR_bottomLight_4.GetComponent<Light>().enabled = false;
			AR_bottomLight_5.GetComponent<Light>().enabled = false;
			
			// The fill lights are darkened by intensity 0 rather than disabled. A later preset
			// that does not assign their intensities inherits zero.
			mainLight.intensity = 0.45f;
			mainFillLight_1.intensity = 0f;
			mainFillLight_2.intensity = 0f;
			mainFillLight_3.intensity = 0f;
			
			// Only this branch sets the key light's local rotation. The Hubble branch and the last
			// default sub-branch set its world rotation. Every other preset that runs after this
			// one keeps this angle.
			mainLight.transform.localRotation = Quaternion.Euler(new Vector3(55f, 260f, 265f));
			
			// Shadow scale and position come from spacecraftData, each converted by
			// jsonObjectToVector3. The position is local, so it is measured in the space of the
			// shadow's current parent.
			prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
			prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
			// Logs the raw JSON next to the applied transform values, so a mismatch between data
			// and result shows in the console.
			Debug.Log ("111111----setLighting() for " + modelLoaded.name  +
			           "  JSON  shadow_scale: " + spacecraftData.GetField("shadow_scale").ToString() +
			           "  -- shadow_position: " + spacecraftData.GetField("shadow_position").ToString() +
			           "   TRANSFORM     --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
			           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString() +
			           "   --prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.ToString()
			           );

			PositionModelForRegularMode (modelLoaded);

			} else if (modelLoaded.name == "DSN_70M_model") {
			
			// Enables the eight AR lights. AR_bottomLight_5 stays off from the first step of the
			// method.
			AR_topLight_1.GetComponent<Light>().enabled = true;
			AR_topLight_2.GetComponent<Light>().enabled = true;			
			AR_topLight_3.GetComponent<Light>().enabled = true;
			AR_topLight_4.GetComponent<Light>().enabled = true;
			AR_bottomLight_1.GetComponent<Light>().enabled = true;
			AR_bottomLight_2.GetComponent<Light>().enabled = true;
			AR_bottomLight_3.GetComponent<Light>().enabled = true;
			AR_bottomLight_4.GetComponent<Light>().enabled = true;
			
			// Top lights at 0.15 are weaker than bottom lights at 0.2. manualLight is set to 0
			// below and stays dark until a later preset raises it.
			AR_topLight_1.intensity = 0.15f;
			AR_topLight_2.intensity = 0.15f;			
			AR_topLight_3.intensity = 0.15f;
			AR_topLight_4.intensity = 0.15f;
			AR_bottomLight_1.intensity = 0.2f;
			AR_bottomLight_2.intensity = 0.2f;
			AR_bottomLight_3.intensity = 0.2f;
			AR_bottomLight_4.intensity = 0.2f;
			mainLight.intensity = 0.4f;
			manualLight.intensity = 0f;  
			
			// lightSet_Top is placed in world space. Most presets use this (0, 532, 155) spot, and
			// the default branch lifts it to y 1532, so a preset that does not set it inherits
			// whichever position came last.
			lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);
			lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
				
				// The model's rotation is not changed in this branch; it keeps whatever rotation
				// it already had when positioned.
				PositionModelForRegularMode (modelLoaded);

			} else if (modelLoaded.name == "Rover_model") {
			
			AR_topLight_1.GetComponent<Light>().enabled = true;
			AR_topLight_2.GetComponent<Light>().enabled = true;			
			AR_topLight_3.GetComponent<Light>().enabled = true;
			AR_topLight_4.GetComponent<Light>().enabled = true;
			AR_bottomLight_1.GetComponent<Light>().enabled = true;
			AR_bottomLight_2.GetComponent<Light>().enabled = true;
			AR_bottomLight_3.GetComponent<Light>().enabled = true;
			AR_bottomLight_4.GetComponent<Light>().enabled = true;
			
			AR_topLight_1.intensity = 0.6f;
			AR_topLight_2.intensity = 0.6f;			
			AR_topLight_3.intensity = 0.6f;
			AR_topLight_4.intensity = 0.6f;
			AR_bottomLight_1.intensity = 0f;
			AR_bottomLight_2.intensity = 0f;
			AR_bottomLight_3.intensity = 0f;
			AR_bottomLight_4.intensity = 0f;
			mainLight.intensity = 1f;
			
			lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);
			
			// Expects a rover_wrapper child directly under defaultTarget. If FindChild returns
			// null, reading gameObject throws, and the rest of the method, including
			// activateParticleSystems, is skipped.
			GameObject theGroup = defaultTarget.transform.FindChild ("rover_wrapper").gameObject;
			// The wrapper is zeroed before reparenting because SetParent with one argument keeps
			// the child's world rotation. This keeps the wrapper's old angle out of the model's
			// new local rotation. The -90 about Y applied afterwards then turns the model together
			// with the wrapper.
			theGroup.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
			MonoBehaviour.print("Rotate me again");
				// The model's -90 about X is given relative to its current parent and is carried
				// into the wrapper by the world-preserving SetParent below.
				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
				modelLoaded.transform.SetParent(theGroup.transform);
			theGroup.transform.localRotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));

			lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
			
			// The lookups walk stuff → mast_p → mast_01 → mast_02 and stuff → antenna_HG_01 →
			// antenna_HG_02_p. Each named child must exist under the one before it, or the lookup
			// throws.
			GameObject theStuff= modelLoaded.transform.FindChild ("stuff").gameObject;
			
			GameObject theMast_p_1 = theStuff.transform.FindChild ("mast_p").gameObject;
			
			GameObject theMast_p_2 = theMast_p_1.transform.FindChild ("mast_01").transform.FindChild ("mast_02").gameObject;
			
			GameObject theAntenna = theStuff.transform.FindChild ("antenna_HG_01").gameObject;
			
			GameObject theAntenna_2 = theStuff.transform.FindChild ("antenna_HG_01").transform.FindChild ("antenna_HG_02_p").gameObject;

			// Fixed joint poses are set as local rotations, so each one is relative to its parent
			// joint. The mast_02 turn of 237 about Z adds on top of the mast_p pose.
			theMast_p_1.transform.localRotation = Quaternion.Euler(new Vector3(327f, 270f, 0f));
			
			theMast_p_2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 237f));
			
			// Because the outer antenna joint is reset to identity just below, this 24-degree Z
			// turn is the inner antenna's whole rotation relative to the stuff node.
			theAntenna_2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 24f));
			
			theAntenna.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			
				PositionModelForRegularMode (modelLoaded);

			} else if (modelLoaded.name == "Maven_model") {
			// Maven, MRO and SWOT enable the same eight AR lights. They differ in intensities,
			// model rotation and how the shadow rotation is derived.
			AR_topLight_1.GetComponent<Light>().enabled = true;
			AR_topLight_2.GetComponent<Light>().enabled = true;			
			AR_topLight_3.GetComponent<Light>().enabled = true;
			AR_topLight_4.GetComponent<Light>().enabled = true;
			AR_bottomLight_1.GetComponent<Light>().enabled = true;
			AR_bottomLight_2.GetComponent<Light>().enabled = true;
			AR_bottomLight_3.GetComponent<Light>().enabled = true;
			AR_bottomLight_4.GetComponent<Light>().enabled = true;
			
			AR_topLight_1.intensity = 0.3f;
			AR_topLight_2.intensity = 0.3f;			
			AR_topLight_3.intensity = 0.3f;
			AR_topLight_4.intensity = 0.3f;
			AR_bottomLight_1.intensity = 0.5f;
			AR_bottomLight_2.intensity = 0.5f;
			AR_bottomLight_3.intensity = 0.5f;
			AR_bottomLight_4.intensity = 0.5f;
			// mainLight is zeroed and manualLight carries the key light at 0.65, the reverse of
			// the PPOD and DeltaIIHeavy presets.
			mainLight.intensity = 0f;
			manualLight.intensity = 0.65f;
			
			lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);
			
			lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
			
				PositionModelForRegularMode (modelLoaded);

				// Logs the JSON fields before they are applied to the shadow.
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
			           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
			           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
			           );
					
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString() +
				           "   --prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.ToString()
				           );
				
				Debug.Log ("000000  ~~~~~~~~prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation);
				// Setting the shadow's local rotation to the inverse of its parent's local
				// rotation cancels that parent's turn, so the shadow's world rotation equals the
				// grandparent's. Example: a parent at -90 about Y gives the shadow +90 about Y,
				// and the two cancel. Any rotation the shadow had before is discarded.
				prefabShadow.transform.localRotation = Quaternion.Inverse(prefabShadow.transform.parent.localRotation);
				Debug.Log ("111111  ~~~~~~~~prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation);

			} else if (modelLoaded.name == "MRO_model") {
				// Same light pattern as Maven, with weaker top lights (0.2) and stronger bottom
				// lights (0.7), and manualLight at 0.75.
				AR_topLight_1.GetComponent<Light>().enabled = true;
				AR_topLight_2.GetComponent<Light>().enabled = true;			
				AR_topLight_3.GetComponent<Light>().enabled = true;
				AR_topLight_4.GetComponent<Light>().enabled = true;
				AR_bottomLight_1.GetComponent<Light>().enabled = true;
				AR_bottomLight_2.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_4.GetComponent<Light>().enabled = true;
				
				AR_topLight_1.intensity = 0.2f;
				AR_topLight_2.intensity = 0.2f;			
				AR_topLight_3.intensity = 0.2f;
				AR_topLight_4.intensity = 0.2f;
				AR_bottomLight_1.intensity = 0.7f;
				AR_bottomLight_2.intensity = 0.7f;
				AR_bottomLight_3.intensity = 0.7f;
				AR_bottomLight_4.intensity = 0.7f;
				mainLight.intensity = 0f;
				manualLight.intensity = 0.75f;

				// Half turns about Y and Z flip the model relative to its parent. SWOT uses the
				// same pose.
				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 180f));

				lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);

				lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));

				PositionModelForRegularMode (modelLoaded);
			
			Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
			           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
			           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
			           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString() +
				           "   --prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.ToString()
				           );
				
				Debug.Log ("000000  ~~~~~~~~prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation);
				// Same cancellation as the Maven branch: the shadow ends with its grandparent's
				// world rotation.
				prefabShadow.transform.localRotation = Quaternion.Inverse(prefabShadow.transform.parent.localRotation);
				Debug.Log ("111111  ~~~~~~~~prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation);

			} else if (modelLoaded.name == "SWOT_model") { //SWOT

				// Light values match the MRO preset exactly; only the shadow rotation step
				// differs.
				AR_topLight_1.GetComponent<Light>().enabled = true;
				AR_topLight_2.GetComponent<Light>().enabled = true;			
				AR_topLight_3.GetComponent<Light>().enabled = true;
				AR_topLight_4.GetComponent<Light>().enabled = true;
				AR_bottomLight_1.GetComponent<Light>().enabled = true;
				AR_bottomLight_2.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_4.GetComponent<Light>().enabled = true;
				
				AR_topLight_1.intensity = 0.2f;
				AR_topLight_2.intensity = 0.2f;			
				AR_topLight_3.intensity = 0.2f;
				AR_topLight_4.intensity = 0.2f;
				AR_bottomLight_1.intensity = 0.7f;
				AR_bottomLight_2.intensity = 0.7f;
				AR_bottomLight_3.intensity = 0.7f;
				AR_bottomLight_4.intensity = 0.7f;
				mainLight.intensity = 0f;
				manualLight.intensity = 0.75f;

				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 180f));

				lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);

				lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
			
				PositionModelForRegularMode (modelLoaded);
			
                Debug.Log("000000----setLighting() for " + spacecraftData.GetField("model") +
                               "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
                               "  -- shadow position: " + spacecraftData.GetField("shadow_position")
                               );

                prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
                prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));

                // With parent rotation P and current shadow rotation S, the new local rotation is
                // P⁻¹·S. The world rotation becomes grandparent·S. Example: P is 30 about Y and S
                // is 10 about Y, so the new local rotation is -20 about Y. Since it builds on the
                // current value, a second run under the same non-identity parent removes P again.
                prefabShadow.transform.localRotation = Quaternion.Inverse(prefabShadow.transform.parent.localRotation) * prefabShadow.transform.localRotation;
				
                Debug.Log("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );

			} else if (modelLoaded.name == "SMAP_model") { //SMAP 

				// Among the lights, only mainLight, manualLight and lightSet_Top are touched. The
				// AR and fill lights keep whatever the previous preset left.
				mainLight.intensity = 0f;
				manualLight.GetComponent<Light>().enabled = true;
				manualLight.intensity = 1f;

				lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);

				lightSet_Top.transform.rotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));

				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

				PositionModelForRegularMode (modelLoaded);
				// Hides the radarShadow mesh under _root/arm_etc by disabling its MeshRenderer
				// while the object stays active. Every level of that path must exist, or the
				// lookup throws.
				modelLoaded.transform.FindChild("_root").transform.FindChild("arm_etc").transform.FindChild("radarShadow").transform.gameObject.GetComponent<MeshRenderer>().enabled = false;
				Debug.Log("Hided SMAP anenna shadow.  modelLoaded: "+modelLoaded.name);
				
			} else if (modelLoaded.name == "Cassini_model") { //Cassini
				AR_topLight_1.GetComponent<Light>().enabled = true;
				AR_topLight_2.GetComponent<Light>().enabled = true;			
				AR_topLight_3.GetComponent<Light>().enabled = true;
				AR_topLight_4.GetComponent<Light>().enabled = true;
				AR_bottomLight_1.GetComponent<Light>().enabled = true;
				AR_bottomLight_2.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_4.GetComponent<Light>().enabled = true;
				
				// Top lights at 0.4 and bottom lights at 0.8, with manualLight at 0.7 carrying the
				// key instead of mainLight.
				AR_topLight_1.intensity = 0.4f;
				AR_topLight_2.intensity = 0.4f;			
				AR_topLight_3.intensity = 0.4f;
				AR_topLight_4.intensity = 0.4f;
				AR_bottomLight_1.intensity = 0.8f;
				AR_bottomLight_2.intensity = 0.8f;
				AR_bottomLight_3.intensity = 0.8f;
				AR_bottomLight_4.intensity = 0.8f;
				mainLight.intensity = 0f;
				manualLight.intensity = 0.7f;
				lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);

				// Sets the rig's local rotation, relative to its parent, instead of the world
				// rotation the other presets assign, and uses Y -90 instead of 180.
				lightSet_Top.transform.localRotation = Quaternion.Euler(new Vector3(62f, -90f, 180f));

				// A quarter turn about Y, the same model rotation as the Calipso preset.
				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));

				PositionModelForRegularMode (modelLoaded);
				
			} else if (modelLoaded.name == "Calipso_model") { //CALIPSO 

				Debug.Log("8888888888 --- Setting up lighting for Calipso Model --- 8888888");
				AR_topLight_1.GetComponent<Light>().enabled = true;
				AR_topLight_2.GetComponent<Light>().enabled = true;			
				AR_topLight_3.GetComponent<Light>().enabled = true;
				AR_topLight_4.GetComponent<Light>().enabled = true;
				AR_bottomLight_1.GetComponent<Light>().enabled = true;
				AR_bottomLight_2.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_4.GetComponent<Light>().enabled = true;
				
				AR_topLight_1.intensity = 0.6f;
				AR_topLight_2.intensity = 0.6f;			
				AR_topLight_3.intensity = 0.6f;
				AR_topLight_4.intensity = 0.6f;
				AR_bottomLight_1.intensity = 0.8f;
				AR_bottomLight_2.intensity = 0.8f;
				AR_bottomLight_3.intensity = 0.8f;
				AR_bottomLight_4.intensity = 0.8f;
				mainLight.intensity = 0f;
				manualLight.intensity = 0.7f;

				// Rotation is set before positioning, as in the other presets that rotate the
				// model.
				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
				
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				// SetParent with one argument keeps world position, rotation and scale. The JSON
				// scale and position just set are therefore taken relative to the old parent and
				// converted into the space of the model's parent. The shadow keeps its place but
				// now moves with the model's parent.
				prefabShadow.transform.SetParent(modelLoaded.transform.parent);
				// Copies the new parent's local rotation into the shadow's, so relative to the
				// parent's own parent the shadow is turned by that rotation twice. Example: a
				// parent at 45 about Y gives the shadow 90 about Y in that frame.
				prefabShadow.transform.localRotation = prefabShadow.transform.parent.localRotation;
				
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );
				
			} else if (modelLoaded.name == "DSN_34M_model") {

				// DSN_34M enables the AR lights but leaves manualLight as the previous preset set
				// it.
				AR_topLight_1.GetComponent<Light>().enabled = true;
				AR_topLight_2.GetComponent<Light>().enabled = true;			
				AR_topLight_3.GetComponent<Light>().enabled = true;
				AR_topLight_4.GetComponent<Light>().enabled = true;
				AR_bottomLight_1.GetComponent<Light>().enabled = true;
				AR_bottomLight_2.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_4.GetComponent<Light>().enabled = true;
				
				AR_topLight_1.intensity = 0.05f;
				AR_topLight_2.intensity = 0.05f;			
				AR_topLight_3.intensity = 0.05f;
				AR_topLight_4.intensity = 0.05f;
				AR_bottomLight_1.intensity = 0.5f;
				AR_bottomLight_2.intensity = 0.5f;
				AR_bottomLight_3.intensity = 0.5f;
				AR_bottomLight_4.intensity = 0.5f;
				mainLight.intensity = 0.4f;
				lightSet_Top.transform.position = new Vector3 (0f, 532f, 155f);
				
				lightSet_Top.transform.localRotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json local scale: " + spacecraftData.GetField("local_scale") +
				           "  -- local position: " + spacecraftData.GetField("local_position")
				           );

				// local_rotation is read as Euler angles in degrees and local_scale as a scale
				// vector. Both are applied before PositionModelForRegularMode, the same order the
				// default branch uses for rotation.
				modelLoaded.transform.localRotation = Quaternion.Euler((jsonObjectToVector3(spacecraftData.GetField("local_rotation"))));
				modelLoaded.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("local_scale"));
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --modelLoaded.transform.localScale: (" + modelLoaded.transform.localScale.x + ", " + modelLoaded.transform.localScale.y + ", " + modelLoaded.transform.localScale.z + ")" +
				           "     --modelLoaded.transform.localPosition: " + modelLoaded.transform.localPosition.ToString()
				           );

			} else if (modelLoaded.name == "MODY_model") {
				// Only two intensities are set. Enabled flags, the AR lights and lightSet_Top stay
				// as earlier presets left them.
				mainLight.intensity = 0f;
				manualLight.intensity = 0.7f;
				
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				// Same reparent-and-copy-rotation steps as the Calipso preset, with the same
				// doubling of the parent's rotation.
				prefabShadow.transform.SetParent(modelLoaded.transform.parent);
				prefabShadow.transform.localRotation = prefabShadow.transform.parent.localRotation;
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );

			} else if (modelLoaded.name == "Hubble_model") {

				// Hubble is the only named branch that never calls PositionModelForRegularMode.
				// The model keeps its current position and only gets this quarter turn about Y.
				modelLoaded.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));

				AR_topLight_1.GetComponent<Light>().enabled = false;
				AR_topLight_2.GetComponent<Light>().enabled = false;			
				AR_topLight_3.GetComponent<Light>().enabled = false;
				AR_topLight_4.GetComponent<Light>().enabled = false;
				AR_bottomLight_1.GetComponent<Light>().enabled = false;
				AR_bottomLight_2.GetComponent<Light>().enabled = false;
				AR_bottomLight_3.GetComponent<Light>().enabled = false;
				AR_bottomLight_4.GetComponent<Light>().enabled = false;

				// Everything is switched off first, then only mainLight and manualLight are
				// switched back on. mainLight is enabled at intensity 0, so manualLight at 1 is
				// the only light here that adds light to the model.
				mainLight.GetComponent<Light>().enabled = false;
				mainFillLight_1.GetComponent<Light>().enabled = false;
				mainFillLight_2.GetComponent<Light>().enabled = false;
				mainFillLight_3.GetComponent<Light>().enabled = false;
				manualLight.GetComponent<Light>().enabled = false;

				mainLight.GetComponent<Light>().enabled = true;
				mainLight.intensity = 0f;
				// mainLight's world position and rotation are moved here. They persist into later
				// presets that do not set them.
				mainLight.transform.position = new Vector3(100f, 125f, -50f);
				mainLight.transform.rotation = Quaternion.Euler(new Vector3(0f, 276f, 180f));
				manualLight.GetComponent<Light>().enabled = true;
				manualLight.intensity = 1f;
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				prefabShadow.transform.SetParent(modelLoaded.transform.parent);
				prefabShadow.transform.localRotation = prefabShadow.transform.parent.localRotation;
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );

			} else if (modelLoaded.name == "Aquarius_model") { 
				// Aquarius and Explorer_1 set the same lights. Among the AR lights, only bottom
				// light 3 is on, at 0.5. The fill lights are off and manualLight is on at 1.
				// mainLight is raised to 0.78 without touching its enabled flag.
				AR_topLight_1.GetComponent<Light>().enabled = false;
				AR_topLight_2.GetComponent<Light>().enabled = false;			
				AR_topLight_3.GetComponent<Light>().enabled = false;
				AR_topLight_4.GetComponent<Light>().enabled = false;
				AR_bottomLight_1.GetComponent<Light>().enabled = false;
				AR_bottomLight_2.GetComponent<Light>().enabled = false;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.intensity = 0.5f;
				AR_bottomLight_4.GetComponent<Light>().enabled = false;
				mainLight.intensity = 0.78f;
				mainFillLight_1.GetComponent<Light>().enabled = false;
				mainFillLight_2.GetComponent<Light>().enabled = false;
				mainFillLight_3.GetComponent<Light>().enabled = false;
				manualLight.GetComponent<Light>().enabled = true;
				manualLight.intensity = 1f;

				// The only place this method moves lightSet_Bottom. It keeps this world position
				// and rotation for every later model.
				lightSet_Bottom.transform.position = new Vector3 (0f, 0f, 154f);
				lightSet_Bottom.transform.localRotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
				
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				prefabShadow.transform.SetParent(modelLoaded.transform.parent);
				prefabShadow.transform.localRotation = prefabShadow.transform.parent.localRotation;
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );
				
			} else if (modelLoaded.name == "Explorer_1_model") {
				// Lights match the Aquarius preset, but lightSet_Bottom is not moved, so it stays
				// wherever an earlier Aquarius call put it.
				AR_topLight_1.GetComponent<Light>().enabled = false;
				AR_topLight_2.GetComponent<Light>().enabled = false;			
				AR_topLight_3.GetComponent<Light>().enabled = false;
				AR_topLight_4.GetComponent<Light>().enabled = false;
				AR_bottomLight_1.GetComponent<Light>().enabled = false;
				AR_bottomLight_2.GetComponent<Light>().enabled = false;
				AR_bottomLight_3.GetComponent<Light>().enabled = true;
				AR_bottomLight_3.intensity = 0.5f;
				AR_bottomLight_4.GetComponent<Light>().enabled = false;
				mainLight.intensity = 0.78f;
				mainFillLight_1.GetComponent<Light>().enabled = false;
				mainFillLight_2.GetComponent<Light>().enabled = false;
				mainFillLight_3.GetComponent<Light>().enabled = false;
				manualLight.GetComponent<Light>().enabled = true;
				manualLight.intensity = 1f;
				
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				prefabShadow.transform.SetParent(modelLoaded.transform.parent);
				prefabShadow.transform.localRotation = prefabShadow.transform.parent.localRotation;
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );
				
			} else {
				// Defaults for every unmatched name. All nine AR lights are disabled while their
				// intensities are still assigned, so these levels stay unused while the lights are
				// off.
				AR_topLight_1.GetComponent<Light>().enabled = false;
				AR_topLight_2.GetComponent<Light>().enabled = false;			
				AR_topLight_3.GetComponent<Light>().enabled = false;
				AR_topLight_4.GetComponent<Light>().enabled = false;
				AR_bottomLight_1.GetComponent<Light>().enabled = false;
				AR_bottomLight_2.GetComponent<Light>().enabled = false;
				AR_bottomLight_3.GetComponent<Light>().enabled = false;
				AR_bottomLight_4.GetComponent<Light>().enabled = false;
				AR_bottomLight_5.GetComponent<Light>().enabled = false;
				
				AR_topLight_1.intensity = 0.12f;
				AR_topLight_2.intensity = 0.12f;			
				AR_topLight_3.intensity = 0.12f;
				AR_topLight_4.intensity = 0.12f;
				AR_bottomLight_1.intensity = 0.5f;
				AR_bottomLight_2.intensity = 0.5f;
				AR_bottomLight_3.intensity = 0.5f;
				AR_bottomLight_4.intensity = 0.5f;
				AR_bottomLight_5.intensity = 0.5f;
				// The default key light is 1.2. DESDynI and Juno override it below, while Dawn and
				// the last sub-branch keep it.
				mainLight.intensity = 1.2f;
				
				// The top rig is placed 1000 units higher than the (0, 532, 155) used by named
				// presets. A later named preset that sets lightSet_Top moves it back.
				lightSet_Top.transform.position = new Vector3 (0f, 1532f, 155f);
				
				lightSet_Top.transform.localRotation = Quaternion.Euler(new Vector3(62f, 180f, 180f));
				
				// DESDynI switches off every light, manualLight included, then re-enables only
				// mainLight and manualLight at intensity 1.
				if (modelLoaded.name == "DESDynI_model") { //DESDynI
					AR_topLight_1.GetComponent<Light>().enabled = false;
					AR_topLight_2.GetComponent<Light>().enabled = false;			
					AR_topLight_3.GetComponent<Light>().enabled = false;
					AR_topLight_4.GetComponent<Light>().enabled = false;
					AR_bottomLight_1.GetComponent<Light>().enabled = false;
					AR_bottomLight_2.GetComponent<Light>().enabled = false;
					AR_bottomLight_3.GetComponent<Light>().enabled = false;
					AR_bottomLight_4.GetComponent<Light>().enabled = false;
					
					mainLight.GetComponent<Light>().enabled = false;
					mainFillLight_1.GetComponent<Light>().enabled = false;
					mainFillLight_2.GetComponent<Light>().enabled = false;
					mainFillLight_3.GetComponent<Light>().enabled = false;
					manualLight.GetComponent<Light>().enabled = false;
					
					manualLight.GetComponent<Light>().enabled = true;
					manualLight.intensity = 1f;
					mainLight.GetComponent<Light>().enabled = true;
					mainLight.intensity = 1f;
					
				} else if (modelLoaded.name == "Juno_model") {
					// Enables main and manual lights at 1.01 and 1.02. The fill lights keep
					// whatever enabled state came before.
					mainLight.GetComponent<Light>().enabled = true;
					mainLight.intensity = 1.01f;
					manualLight.GetComponent<Light>().enabled = true;
					manualLight.intensity = 1.02f;
				} else if (modelLoaded.name == "Dawn_model") { 
						// Only manualLight is changed. mainLight stays at the 1.2 default with its
						// enabled flag untouched.
						manualLight.GetComponent<Light>().enabled = true;
						manualLight.intensity = 1f;
				} else {
					// Fill lights 1 and 2 are disabled but still moved to the same local position
					// with different angles, so their poses only matter if something later enables
					// them. Fill light 3 is left untouched. mainLight gets a new world pose.
					mainFillLight_1.GetComponent<Light>().enabled = false;
					mainFillLight_2.GetComponent<Light>().enabled = false;
					mainFillLight_1.transform.localPosition = new Vector3 (-23f, 3f, -393f);
					mainFillLight_1.transform.localRotation = Quaternion.Euler(new Vector3(20f, 93f, 147f));
					mainFillLight_2.transform.localPosition = new Vector3 (-23f, 3f, -393f);
					mainFillLight_2.transform.localRotation = Quaternion.Euler(new Vector3(13f, 223f, 37f));
					mainLight.transform.position = new Vector3 (0f, 3f, -418f);
					mainLight.transform.rotation = Quaternion.Euler(new Vector3(50f, 330f, 0f));
				}
				
				// local_rotation is relative to the target, so the target's own rotation adds on top.
				modelLoaded.transform.localRotation = Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField("local_rotation")));
				
				// Called once the model's rotation from local_rotation is in place.
				PositionModelForRegularMode (modelLoaded);
				
				Debug.Log ("000000----setLighting() for " + spacecraftData.GetField("model") +
				           "  -- json shadow scale: " + spacecraftData.GetField("shadow_scale") +
				           "  -- shadow position: " + spacecraftData.GetField("shadow_position")
				           );
				
				// Every unmatched model takes shadow scale and position from JSON before the
				// rotation handling below.
				prefabShadow.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("shadow_scale"));
				prefabShadow.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("shadow_position"));
				
				// In Launch mode, the shadow's local rotation is set to its grandparent's local
				// rotation with no null check, so the shadow needs both a parent and a grandparent
				// here. The PegasusXL arm assigns the same value and only adds a log line.
				if (Globals.Instance.modelType == "Launch") {
					if (modelLoaded.name == "PegasusXL_model") {
						prefabShadow.transform.localRotation = prefabShadow.transform.parent.transform.parent.localRotation;
						Debug.Log ("111111----setLighting() for " + modelLoaded.name +
						           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
						           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
						           );
					} else {
						prefabShadow.transform.localRotation = prefabShadow.transform.parent.transform.parent.localRotation;
					}
				}else if (prefabShadow.transform.parent != null) {
					// Logs the shadow and parent rotations as Euler angles before and after the
					// change, so the removed parent rotation can be compared.
					Debug.Log ("#######  A prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + prefabShadow.transform.parent.localRotation.eulerAngles);
					// Same left-multiply as the SWOT branch, so the previous shadow rotation is
					// kept with the parent's rotation removed from it. A shadow left without a
					// parent (the MER's) has no parent rotation to remove.
					prefabShadow.transform.localRotation = Quaternion.Inverse(prefabShadow.transform.parent.localRotation) * prefabShadow.transform.localRotation;
					Debug.Log ("#######  B prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + prefabShadow.transform.parent.localRotation.eulerAngles);
				}

				// Saves the model's local position as it stands after PositionModelForRegularMode,
				// before it is overwritten below.
				trackablePosition = modelLoaded.transform.localPosition;
				Debug.Log("*****  --------  ******  --  isTrackableFound: " + isTrackableFound);
				// moveModelForARHiding(true) is called only when isTrackableFound is false. Either
				// way, the next step puts the model at currentTrackablePosition, so that field
				// must already hold a usable position.
				if (!isTrackableFound) {
					moveModelForARHiding(true);
				}
				modelLoaded.transform.localPosition = currentTrackablePosition;
				
				Debug.Log ("111111----setLighting() for " + modelLoaded.name +
				           "  --prefabShadow.transform.localScale: " + prefabShadow.transform.localScale.ToString() +
				           "   --prefabShadow.transform.localPosition: " + prefabShadow.transform.localPosition.ToString()
				           );

			}
		// The final step for every branch, including Hubble and the default. An exception from a
		// failed child lookup earlier skips it.
		activateParticleSystems (modelLoaded);
	
							}
					}
