/*
 * Fades parts of a multi-stage rocket model in or out with three coroutines, chosen by the shared
 * ReverseCustomAnim flag. Forward runs lower a material alpha from 1 to about 0 over the given
 * duration, then deactivate the parts, add their names to the ignore list, start the button reset
 * timer and the model rotation, update the rocket_anim flags and set
 * Globals.Instance.currRocketStage. Reverse runs reactivate the parts, remove their names from the
 * ignore list and raise alpha from 0. When resetRocketAnim is true, Stage4 and Stage3 chain
 * backwards: each plays the previous clip at speed -3 and starts the previous stage's fade with a
 * third of that clip's length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class S3D_buildlist : MonoBehaviour {

	/// <summary>
	/// Fades the solids under stage_01. Only solids 4, 5 and 6 get a material fade; solids 8 and 9
	/// are only switched on or off.
	/// </summary>
	public IEnumerator DIIH_Stage2b_FadeOut (GameObject go, float duration){
		GameObject stage_1 = go.transform.Find ("stage_01").gameObject;
		GameObject solid_4 = stage_1.transform.Find ("solid_04").gameObject;
		GameObject solid_5 = stage_1.transform.Find ("solid_05").gameObject;
		GameObject solid_6 = stage_1.transform.Find ("solid_06").gameObject;
		GameObject solid_8 = stage_1.transform.Find ("solid_08").gameObject;
		GameObject solid_9 = stage_1.transform.Find ("solid_09").gameObject;
		Material solid4_mat = solid_4.GetComponent<MeshRenderer> ().material;
		Material solid5_mat = solid_5.GetComponent<MeshRenderer> ().material;
		Material solid6_mat = solid_6.GetComponent<MeshRenderer> ().material; 

		float matInt;
		// Reverse entry: all nine solid names leave the ignore list and the five solids are
		// switched on before the fade-in starts from alpha 0.
		if (ReverseCustomAnim == true) { 

			removeAllfromIgnoreChildrenList ("solid_01");
			removeAllfromIgnoreChildrenList ("solid_02");
			removeAllfromIgnoreChildrenList ("solid_03");
			removeAllfromIgnoreChildrenList ("solid_04");
			removeAllfromIgnoreChildrenList ("solid_05");
			removeAllfromIgnoreChildrenList ("solid_06");
			removeAllfromIgnoreChildrenList ("solid_07");
			removeAllfromIgnoreChildrenList ("solid_08");
			removeAllfromIgnoreChildrenList ("solid_09");

			solid_4.SetActive (true);
			solid_5.SetActive (true);
			solid_6.SetActive (true);
			solid_8.SetActive (true);
			solid_9.SetActive (true);

			matInt = 0f;
		}
		else {
			matInt = 1f;
		}
		Color fadeOutColor;
		if (ReverseCustomAnim == true) {

			// The loop runs until alpha passes 1.01, so the last colour set is slightly above 1.
			// With duration 1 at 60 fps each step adds about 0.0167, so the loop ends after about
			// 61 frames.
			while (matInt < 1.01f) {
				matInt += Time.deltaTime / duration;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				solid4_mat.color = fadeOutColor;
				solid5_mat.color = fadeOutColor;
				solid6_mat.color = fadeOutColor;
				yield return null;
			}

			// GradientAlphaKey takes (alpha, time). Here the orange plume stays opaque until 0.691
			// of a particle's lifetime and reaches 0 at 1.0.
			GradientAlphaKey[] atlasOOGrAlpha = new GradientAlphaKey[3]; 
			atlasOOGrAlpha [0] = new GradientAlphaKey (1f, 0.000f); 
			atlasOOGrAlpha [1] = new GradientAlphaKey (1f, 0.691f); 
			atlasOOGrAlpha [2] = new GradientAlphaKey (0.0f, 1.000f); 

			// Thick smoke fades from opaque at birth to 0 at 0.45 of its lifetime; thin smoke
			// stays opaque until 0.709, then fades to 0 at the end.
			GradientAlphaKey[] atlasFSGrAlpha = new GradientAlphaKey[2]; 
			atlasFSGrAlpha [0] = new GradientAlphaKey (1f, 0.000f); 
			atlasFSGrAlpha [1] = new GradientAlphaKey (0f, 0.45f); 

			GradientAlphaKey[] atlasWSGrAlpha = new GradientAlphaKey[2]; 
			atlasWSGrAlpha [0] = new GradientAlphaKey (1f, 0.709f); 
			atlasWSGrAlpha [1] = new GradientAlphaKey (0.0f, 1.000f); 

			// These keys are applied only after the solids are fully opaque, to all three
			// thrusters under Delta_Thruster.
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_04)").Find ("Orange Outer").gameObject, atlasOOGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_04)").Find ("Thruster Smoke").Find ("white smoke thick").gameObject, atlasFSGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_04)").Find ("Thruster Smoke").Find ("white smoke").gameObject, atlasWSGrAlpha); 

			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_05)").Find ("Orange Outer").gameObject, atlasOOGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_05)").Find ("Thruster Smoke").Find ("white smoke thick").gameObject, atlasFSGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_05)").Find ("Thruster Smoke").Find ("white smoke").gameObject, atlasWSGrAlpha);  

			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_06)").Find ("Orange Outer").gameObject, atlasOOGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_06)").Find ("Thruster Smoke").Find ("white smoke thick").gameObject, atlasFSGrAlpha); 
			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_06)").Find ("Thruster Smoke").Find ("white smoke").gameObject, atlasWSGrAlpha);  

		}

		else {
			Debug.Log ("###### DIIH_Stage2b_FadeOut  revCustAnim: " + ReverseCustomAnim);
			// The three particle fades run in parallel with the material fade below, using the
			// same duration.
			StartCoroutine (fadeSingleParticleSystem (go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_04)").gameObject, 1f, 0f, duration));
			StartCoroutine (fadeSingleParticleSystem (go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_05)").gameObject, 1f, 0f, duration));
			StartCoroutine (fadeSingleParticleSystem (go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_06)").gameObject, 1f, 0f, duration)); 

			while (matInt > 0.01f) {
				// The 1.05 factor ends the fade about 5% sooner. With duration 2 alpha drops 0.525
				// per second and reaches 0.01 after about 1.89 s.
				matInt -= (Time.deltaTime / duration)*1.05f;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				solid4_mat.color = fadeOutColor;
				solid5_mat.color = fadeOutColor;
				solid6_mat.color = fadeOutColor;
				yield return null;
			}	

			// This holds whenever the loop has exited.
			if (matInt <= 0.01f) {

				matInt = 0f;

				solid_4.SetActive (false);
				solid_5.SetActive (false);
				solid_6.SetActive (false); 
				solid_8.SetActive (false); 
				solid_9.SetActive (false); 

				// Each solid name is added to the ignore list, mirroring the removals made on the
				// reverse entry.
				addOncetoIgnoreChildrenList ("solid_01");
				addOncetoIgnoreChildrenList ("solid_02");
				addOncetoIgnoreChildrenList ("solid_03");
				addOncetoIgnoreChildrenList ("solid_04");
				addOncetoIgnoreChildrenList ("solid_05");
				addOncetoIgnoreChildrenList ("solid_06");
				addOncetoIgnoreChildrenList ("solid_07");
				addOncetoIgnoreChildrenList ("solid_08");
				addOncetoIgnoreChildrenList ("solid_09");

				//Deactivate left over Poofy Thrusters
				go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_04)").gameObject.SetActive (false); 
				go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_05)").gameObject.SetActive (false); 
				go.transform.Find ("Delta_Thruster").Find ("Poofy Thruster (solid_06)").gameObject.SetActive (false); 
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");

				// ReverseCustomAnim is false in this branch, so both coroutines receive true.
				StartCoroutine (rocketAnimButtonResetTimer(5.0f, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 5f, 10f, 20f, !ReverseCustomAnim)); 

				// Stage 2 is now out: animation 1 is locked while animations 2 and 3 are offered.
				rocket_anim1_available = false;
				rocket_anim2_out = true;
				rocket_anim2_available = true;
				rocket_anim3_available = true;


				Debug.Log ("~~~~~~  DIIH_Stage2b_FadeOut  complete  ~~~~~~~~~~~   rocket_anim2_available: " + rocket_anim2_available);
				Globals.Instance.currRocketStage = 3;
			}
		}
	}


	/// <summary>
	/// Fades the stage_01 body and its liquid thruster particles. On the reverse path it can
	/// continue the backward chain into the two stage 2 fades.
	/// </summary>
	public IEnumerator DIIH_Stage3_FadeOut (GameObject go, float duration){
		Debug.Log ("----DIIH_Stage3_FadeOut");
		GameObject stage_1 = go.transform.Find ("stage_01").gameObject;
		Material stage1_mat = stage_1.GetComponent<MeshRenderer> ().material; 
		float matInt;
		if (ReverseCustomAnim == true) { 
			// The body is switched on and its name leaves the ignore list before the fade-in
			// starts from 0.
			stage_1.SetActive (true);
			removeAllfromIgnoreChildrenList(stage_1.name);
			matInt = 0f; 

		}
		else {
			matInt = 1f;
		}
		Color fadeOutColor;
		if (ReverseCustomAnim == true) { 

			// On the way back the Delta-K thruster under stage_02 is hidden and ignored again.
			go.transform.Find ("stage_02").Find ("Delta-K thruster").gameObject.SetActive(false); 
			addOncetoIgnoreChildrenList("Delta-K thruster");

			StartCoroutine (rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 1f, 30f, 20f, !ReverseCustomAnim));

			GradientAlphaKey[] DIIHLiquidThrusterGrAlpha = new GradientAlphaKey[2]; 
			DIIHLiquidThrusterGrAlpha [0] = new GradientAlphaKey (1f, 0.000f); 
			// The liquid thruster's particles stay visible from birth and fade to 0 at 0.965 of
			// their lifetime.
			DIIHLiquidThrusterGrAlpha [1] = new GradientAlphaKey (0.0f, 0.965f);

			setSingleParticleSystemAlphaColorKeys(go.transform.Find ("stage_01").Find ("Delta_Liquid Thruster").gameObject, DIIHLiquidThrusterGrAlpha); 

			while (matInt < 1.01f) { 
				matInt += Time.deltaTime / duration;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage1_mat.color = fadeOutColor;
				yield return null; 
			}

			// After the fade-in, rocket_anim3_out and resetRocketAnim pick the outcome. If
			// rocket_anim3_out is false, neither branch runs and no flag changes.
			if (matInt >= 1f && rocket_anim3_out == true && resetRocketAnim==true) {
				matInt = duration;
				rocket_anim3_out = false;
				resetRocketAnim = true;
				ReverseCustomAnim = true;

				removeAllfromIgnoreChildrenList("Delta_Liquid Thruster");
				go.transform.Find ("stage_01").Find ("Delta_Liquid Thruster").gameObject.SetActive (true);

				clipIsPlaying = false;
				Debug.Log ("$$$$$$   ---   $$$  1");
				// A speed of -3 plays stage_2 backwards three times faster, so each fade gets
				// length/3. For example, a 6 s clip gives 2 s fades.
				animat ["stage_2"].speed = -3.0f; 
				animat.Play ("stage_2"); 
				Debug.Log ("++++++  StartCoroutine(DIIH_Stage1_FadeOut(DII_Heavy_Root, (animat[stage_2].length / 3f )));");
				StartCoroutine (animationDelay (animat ["stage_2"].length / 3.0f));
				Debug.Log ("******  -- StartCoroutine (DIIH_Stage2_FadeOut (DII_Heavy_Root, 1f));");
				// ReverseCustomAnim is still true here. StartCoroutine runs each coroutine up to
				// its first yield at once, so both stage 2 fades read true and take their reverse
				// branches.
				StartCoroutine (DIIH_Stage2_FadeOut (DII_Heavy_Root, animat ["stage_2"].length / 3.0f));
				Debug.Log ("^^^^^^  -- StartCoroutine (DIIH_Stage2b_FadeOut (DII_Heavy_Root, 1f));");
				StartCoroutine (DIIH_Stage2b_FadeOut (DII_Heavy_Root, animat ["stage_2"].length / 3.0f));

			}

			else if (matInt >= 1f && rocket_anim3_out == true &&  resetRocketAnim == false) {
				Debug.Log ("----DIIH_Stage2_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);

				matInt = 1f;
				// The timer argument is computed before ReverseCustomAnim is cleared on the next
				// line, so it receives false.
				StartCoroutine (rocketAnimButtonResetTimer(1.2f,!ReverseCustomAnim));
				ReverseCustomAnim = false;
				Debug.Log ("$$$$$$   ---   $$$ 2");
				clipIsPlaying = false;
				rocket_anim3_out = false;
				rocket_anim1_available = false;
				rocket_anim2_available = true;
				rocket_anim3_available = true;
				rocket_anim4_available = false;
				removeAllfromIgnoreChildrenList("Delta_Liquid Thruster");
				go.transform.Find ("stage_01").Find ("Delta_Liquid Thruster").gameObject.SetActive (true);
			}
		}
		else {
			// The thruster particles finish in 60% of the body fade time. With duration 2 they
			// fade over 1.2 s.
			float speedFactor = 0.6f;
			StartCoroutine (fadeParticleSystemChildren(go.transform.Find ("stage_01").Find ("Delta_Liquid Thruster").gameObject, 1f, 0f, duration*speedFactor));
			while (matInt > 0.01f) { 
				matInt -= Time.deltaTime / duration;
				// This forward fade uses white, while every other fade in this class uses 0.8
				// grey.
				fadeOutColor = new Color (1f, 1f, 1f, matInt);
				stage1_mat.color = fadeOutColor;
				yield return null; 
			}

			if (matInt <= 0.01f) {
				Debug.Log ("----DIIH_Stage3_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);

				// This repeats until the name is absent from ignoreChildren, so any duplicate
				// entries are cleared before the thruster is shown.
				while (ignoreChildren.Contains ("Delta-K thruster") == true) {
					removeAllfromIgnoreChildrenList("Delta-K thruster");
				}
				go.transform.Find ("stage_02").Find ("Delta-K thruster").gameObject.SetActive(true); 

				StartCoroutine (rocketAnimButtonResetTimer(4.5f,!ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 4.5f, 20f, 30f, !ReverseCustomAnim)); 
				// The liquid thruster and the body are hidden and ignored only after the fade has
				// finished.
				go.transform.Find ("stage_01").Find ("Delta_Liquid Thruster").gameObject.SetActive (false);
				addOncetoIgnoreChildrenList("Delta_Liquid Thruster");



				matInt = 0f;
				stage_1.SetActive (false);
				addOncetoIgnoreChildrenList(stage_1.name);

				// Stage 3 is out: only animations 3 and 4 remain available.
				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;
				rocket_anim5_available = false;

				rocket_anim3_out = true;

				Globals.Instance.currRocketStage = 4;
			} 
		}
	}


	/// <summary>
	/// Fades both fairings of stage_02. Each renderer fades two materials: index 1 and the main
	/// material. Both renderers therefore need at least two materials.
	/// </summary>
	public IEnumerator DIIH_Stage4_FadeOut (GameObject go, float duration){
		Debug.Log ("~~~~~~~~~ DIIH_Stage4_FadeOut  --ReverseCustomAnim: " + ReverseCustomAnim+"  --rocket_anim5_out: "+rocket_anim5_out + "  --resetRocketAnim: "+resetRocketAnim);
		GameObject stage_2 = go.transform.Find ("stage_02").gameObject;
		GameObject ferringL = stage_2.transform.Find ("fairing_l").gameObject;
		GameObject ferringR = stage_2.transform.Find ("fairing_r").gameObject; 
		// The main material is element 0, so the inner and outer surfaces fade together.
		Material ferringLin_mat = ferringL.GetComponent<MeshRenderer> ().materials [1]; 
		Material ferringRin_mat = ferringR.GetComponent<MeshRenderer> ().materials [1];
		Material ferringLout_mat = ferringL.GetComponent<MeshRenderer> ().material;  
		Material ferringRout_mat = ferringR.GetComponent<MeshRenderer> ().material; 
		float matInt;
		if (ReverseCustomAnim == true) { 
			ferringL.SetActive (true);
			ferringR.SetActive (true);
			removeAllfromIgnoreChildrenList(ferringL.name);
			removeAllfromIgnoreChildrenList(ferringR.name);
			matInt = 0f;  

		}
		else {
			matInt = 1f;
		}
		Color fadeOutColor;
		if (ReverseCustomAnim == true) { 

			// The button timer starts only on a single step back. A full reset hands the chain on
			// to Stage3 instead.
			if (resetRocketAnim == false) {
				StartCoroutine (rocketAnimButtonResetTimer (duration, !ReverseCustomAnim));
			}
			StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, duration, 40f, 30f, !ReverseCustomAnim)); 

			// This loop stops at 1, not 1.01 as in the other reverse fades.
			while (matInt < 1f) { 
				matInt += Time.deltaTime / duration;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				ferringLin_mat.color = fadeOutColor;
				ferringRin_mat.color = fadeOutColor; 
				ferringLout_mat.color = fadeOutColor;
				ferringRout_mat.color = fadeOutColor; 
				yield return null; 
			}

			// A reset requires rocket_anim3_out to be true, not rocket_anim4_out.
			if (matInt >= 1f && rocket_anim3_out == true && resetRocketAnim==true) {
				rocket_anim4_out = false;
				PreviousCustomBtn = false;
				resetRocketAnim = true;
				ReverseCustomAnim = true;
				clipIsPlaying = false;
				Debug.Log ("$$$$$$   ---   $$$ 3");
				// The chain continues backwards: stage_3 plays in reverse at triple speed, the
				// panel buttons are disabled, and Stage3 runs its reverse branch with length/3,
				// which in turn starts the stage 2 fades.
				animat ["stage_3"].speed = -3.0f; 
				animat.Play ("stage_3"); 
				disableAnimationButtons (animPanelBtnList);
				StartCoroutine (animationDelay (animat ["stage_3"].length / 3.0f));
				StartCoroutine (DIIH_Stage3_FadeOut (DII_Heavy_Root, animat ["stage_3"].length / 3.0f));


			}

			else if (matInt >= 1f && rocket_anim3_out == true &&  resetRocketAnim == false) {
				Debug.Log ("----DIIH_Stage4_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);
				// On a single step back, the stage is left at 4 and the coroutine stays alive for
				// one more duration before ending.
				ReverseCustomAnim = false;
				clipIsPlaying = false;
				Debug.Log ("$$$$$$   ---   $$$ 4");
				rocket_anim4_out = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;
				rocket_anim5_available = false;
				yield return new WaitForSeconds (duration);
			}
		}
		else {
			// As in Stage2b, the 1.05 factor ends the fade about 5% before duration.
			while (matInt > 0.01f) { 
				matInt -= (Time.deltaTime / duration)*1.05f;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				ferringLin_mat.color = fadeOutColor;
				ferringRin_mat.color = fadeOutColor; 
				ferringLout_mat.color = fadeOutColor;
				ferringRout_mat.color = fadeOutColor;
				yield return null; 
			}

			if (matInt <= 0.01f) {
				Debug.Log ("----DIIH_Stage4_FadeOut... Anim ENDED  -ReverseCustomAnim: "+ReverseCustomAnim);
				StartCoroutine (rocketAnimButtonResetTimer(4f, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 4f, 30f, 40f, !ReverseCustomAnim)); 
				// The fairings are switched off and ignored only after their alpha has reached
				// about 0.
				ferringL.SetActive (false);
				ferringR.SetActive (false);
				addOncetoIgnoreChildrenList(ferringL.name);
				addOncetoIgnoreChildrenList(ferringR.name);


				// Fairings are off: animations 4 and 5 become available and 3 is locked. The stage
				// counter stays at 4, the same value Stage3 sets.
				rocket_anim4_out = true;
				rocket_anim3_available = false;
				rocket_anim4_available = true;
				rocket_anim5_available = true;

				Globals.Instance.currRocketStage = 4;
			}
		}
	}			
}
