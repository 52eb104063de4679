/*
 * Drives the Delta II rocket's staged animation as Unity coroutines that share the class's flag
 * fields. Going forward, DII_stage2_trigger_FWD plays the stage_2 clip and fades the booster
 * thrusters, then hands off to DII_Stage2_FadeOut, which fades out and hides the three solid
 * boosters. DII_Stage3_FadeOut does the same for stage_01 and lights stage_02's thruster. When
 * ReverseCustomAnim is set, both fade methods fade material alpha back up instead. When
 * resetRocketAnim is also set, the calls chain: Stage3 plays stage_1 backwards and starts Stage2,
 * which then starts DII_Stage1ParticleControlREV to restore the launch pad scene. The rocket_anim
 * flags and Globals.Instance.currRocketStage written at each end record which stage is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class S3D_buildlist : MonoBehaviour
{
	/// <summary>
	/// Rewinds the pad scene to before launch. DII_Stage2_FadeOut's reset path calls it with the
	/// rocket model, which is the parent of the object holding stage_01, because every lookup here
	/// starts from that model's "_root", "Gantry_Messenger" or collider children. All delays scale
	/// by 1/speedFactor. With speedFactor 3, the button timer runs 4.85/3 ≈ 1.62 s, the spin runs
	/// 5/3 ≈ 1.67 s, and the gantry moves after 2.16/3 = 0.72 s.
	/// </summary>
	public IEnumerator DII_Stage1ParticleControlREV (GameObject go, float speedFactor)
	{
		Debug.Log("^%^%^%^%^%^%^% Particle Control REV AAA  -- speedFactor: " + speedFactor);

		// Clearing the reverse and reset flags first means DII_Stage2_FadeOut and
		// DII_Stage3_FadeOut take their forward paths on the next launch.
		ReverseCustomAnim = false;
		PreviousCustomBtn = false;
		resetRocketAnim = false;
	
		// The smoke and thruster objects are registered by name in the ignore list and switched
		// off outright rather than faded.
		addOncetoIgnoreChildrenList ("Delta_Tunnel Smoke (1)");
		addOncetoIgnoreChildrenList ("tunnel fire");
		addOncetoIgnoreChildrenList ("Delta_Liquid Thruster");
		addOncetoIgnoreChildrenList ("Delta_Gantry Smoke (1)");
		addOncetoIgnoreChildrenList ("Orange Outer");
		addOncetoIgnoreChildrenList ("fire smoke");
		addOncetoIgnoreChildrenList ("white smoke");
		
		go.transform.Find ("Delta_Tunnel Smoke (1)").gameObject.SetActive (false);
		go.transform.Find ("Delta_Gantry Smoke (1)").gameObject.SetActive (false);

		go.transform.Find ("_root").Find ("stage_01").Find ("Delta_liquid thruster").gameObject.SetActive (false);
		addOncetoIgnoreChildrenList ("Delta_liquid thruster");

		go.transform.Find ("_root").Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject.SetActive (false);
		
		addOncetoIgnoreChildrenList ("Delta_solid_01 thruster");
		addOncetoIgnoreChildrenList ("Delta_solid_02 thruster");
		addOncetoIgnoreChildrenList ("Delta_solid_03 thruster");
		
		addOncetoIgnoreChildrenList ("Thruster (solid_01)");
		addOncetoIgnoreChildrenList ("Thruster (solid_01) (1)");
		addOncetoIgnoreChildrenList ("Thruster (solid_01) (2)");
		addOncetoIgnoreChildrenList ("Thruster (solid_01) (3)");
		addOncetoIgnoreChildrenList ("fire smoke");
		addOncetoIgnoreChildrenList ("white smoke");
		addOncetoIgnoreChildrenList ("Orange Outer");
		
		go.transform.Find ("_root").Find ("Thruster (solid_01)").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("Thruster (solid_01) (1)").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("Thruster (solid_01) (2)").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("Thruster (solid_01) (3)").gameObject.SetActive (false);
	
		go.transform.Find ("_root").Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject.SetActive (false);
		go.transform.Find ("_root").Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject.SetActive (false);
		

		// The timer and the spin run in parallel and do not block; the yields below sequence only
		// the gantry and collider steps.
		StartCoroutine (rocketAnimButtonResetTimer ((4.85f / speedFactor),false));


		StartCoroutine (rotateRocketModelAboutLocalY (go, (5f / speedFactor), 10f, 0.3f,false));
		
		// Only the first animation stays available, and the stage counter drops to 0, the state
		// before stage 1 launches.
		rocket_anim1_out = false;
		rocket_anim1_available = true;
		rocket_anim2_available = false;
		rocket_anim3_available = false;
		rocket_anim4_available = false;
		Globals.Instance.currRocketStage = 0;

		yield return new WaitForSeconds  (2.16f / speedFactor);
		
		// Gantry_Messenger moves by (0, 5, 0) over 1/speedFactor s, which is 0.33 s at speed 3,
		// and its three hoses are set to fixed angles.
		StartCoroutine (moveRocket (go.transform.Find("Gantry_Messenger").gameObject, new Vector3 (0f, 5f, 0f), (1f / speedFactor)));
		go.transform.Find ("Gantry_Messenger").Find ("hose_01").localRotation = Quaternion.Euler (new Vector3 (0, 0, -60));
		go.transform.Find ("Gantry_Messenger").Find ("hose_02").localRotation = Quaternion.Euler (new Vector3 (0, 0, -55));
		go.transform.Find ("Gantry_Messenger").Find ("hose_03").localRotation = Quaternion.Euler (new Vector3 (0, 0, -55));
		
		
		yield return new WaitForSeconds ((3.8f / speedFactor));
		// The gantry is shown and taken off the ignore list only after a further 3.8/speedFactor
		// s. It then fades in from 0 to 1 over 0.2 s, a time that is not scaled by speedFactor.
		go.transform.Find ("Gantry_Messenger").gameObject.SetActive (true);
		removeAllfromIgnoreChildrenList ("Gantry_Messenger");
		
		StartCoroutine (fadeChildren (go.transform.Find ("Gantry_Messenger").gameObject, 0f, 1f, 0.2f));
		resetDeltaIIStage1ParticleFades (go);
		
		yield return new WaitForSeconds ((0.2f / speedFactor));
		// The thruster collider returns to a local height of -21.3 last, 0.2/speedFactor s after
		// the gantry fade starts.
		go.transform.Find ("Delta_Thruster Collider (1)").localPosition = new Vector3 (0, -21.3f, 0);

		
		yield return new WaitForSeconds ((0.1f / speedFactor));
		yield return false;
	}




	/// <summary>
	/// Starts stage 2 separation going forward. The animation buttons are disabled before the clip
	/// plays. The booster thruster fades run alongside the clip, and once the clip's full playing
	/// time has passed, DII_Stage2_FadeOut fades the booster bodies.
	/// </summary>
	public IEnumerator DII_stage2_trigger_FWD (GameObject go, float duration)
	{
		GameObject DII_root = go.transform.Find ("_root").gameObject;
		Debug.Log ("*** DIIH_stage2_trigger ***");
		{
		
			disableAnimationButtons (animPanelBtnList);

			rocket_anim1b_available = true;


			// Globals records the clip's stated length, not its longer half-speed playing time.
			Globals.Instance.currClipLength = animat["stage_2"].length;
			Globals.Instance.currAnimClip = "stage_2";

			// Setting time to 0 makes the clip start from the beginning even if it has played
			// before.
			animat ["stage_2"].time = 0;
			// Playing at half speed makes the clip take twice its stated length; the wait below
			// divides by the speed.
			animat["stage_2"].speed = 0.5f;

			animat.Play ("stage_2");
		
			// rocketStage1Complete is set when the clip starts, not when it ends.
			rocketStage1Complete = true;

			// Each booster thruster fades from 1 to 0 over 0.8 of the stated length. With a 5 s
			// clip they are gone after 4 s, while the half-speed clip still runs until 10 s.
			StartCoroutine (fadeSingleParticleSystem (DII_root.transform.Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject, 1f, 0f, (animat["stage_2"].length*0.8f)));
			StartCoroutine (fadeSingleParticleSystem (DII_root.transform.Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject, 1f, 0f, (animat["stage_2"].length*0.8f)));
			StartCoroutine (fadeSingleParticleSystem (DII_root.transform.Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject, 1f, 0f, (animat["stage_2"].length*0.8f)));
			yield return new WaitForSeconds (animat["stage_2"].length / animat["stage_2"].speed);
			
			// DII_Root is a different symbol from the local DII_root, since C# names are
			// case-sensitive. The stated clip length, not the playing time, becomes the fade
			// duration.
			StartCoroutine (DII_Stage2_FadeOut (DII_Root, animat["stage_2"].length));
		}
	}

	/// <summary>
	/// Fades the three solid boosters. In reverse, alpha counts up from 0 to 1 over `duration`
	/// seconds. Going forward, alpha falls from 1 to 0.01.
	/// </summary>
	public IEnumerator DII_Stage2_FadeOut (GameObject go, float duration)
	{
		Debug.Log ("====== DII_Stage2_FadeOut: (" + go.name + ", " + duration + ") ... ReverseCustomAnim: " + ReverseCustomAnim);
	
		// go must hold stage_01 directly. Its parent is treated below as the rocket model, both
		// for the spin and for the pad reset.
		GameObject stage_1 = go.transform.Find ("stage_01").gameObject;
		GameObject solid_1 = stage_1.transform.Find ("solid_01").gameObject;
		GameObject solid_2 = stage_1.transform.Find ("solid_02").gameObject;
		GameObject solid_3 = stage_1.transform.Find ("solid_03").gameObject;
		Material solid1_mat = solid_1.GetComponent<MeshRenderer> ().material;
		Material solid2_mat = solid_2.GetComponent<MeshRenderer> ().material;
		Material solid3_mat = solid_3.GetComponent<MeshRenderer> ().material;
		

		// During a reset, the liquid thruster is hidden before either direction's path runs.
		if (resetRocketAnim) {
			stage_1.transform.Find ("Delta_liquid thruster").gameObject.SetActive (false);
			addOncetoIgnoreChildrenList ("Delta_liquid thruster");
		}

		float matInt_1;
		// In reverse, the booster bodies are reactivated and removed from the ignore list before
		// their alpha starts at 0, so they become visible as the fade-in runs.
		if (ReverseCustomAnim) {
			print ("DII-2 AAA + go: " + go.name);
			solid_1.SetActive (true);
			solid_2.SetActive (true);
			solid_3.SetActive (true);

			removeAllfromIgnoreChildrenList ("solid_01");
			removeAllfromIgnoreChildrenList ("solid_02");
			removeAllfromIgnoreChildrenList ("solid_03");
			matInt_1 = 0;		
		} else {
			matInt_1 = 1f;
			print ("DII-1 BBB");
		}

		Color fadeOutColor;
		
		if (ReverseCustomAnim) {
			
			// Each frame adds deltaTime/duration, so the fade-in takes about duration seconds, and
			// the last step can leave alpha slightly above 1.
			while (matInt_1 < 1f) {
				matInt_1 += Time.deltaTime / duration;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);

				solid1_mat.color = fadeOutColor;
				solid2_mat.color = fadeOutColor;
				solid3_mat.color = fadeOutColor;

				yield return null;
			}

			// With resetRocketAnim true, rotationTime becomes 1, so the reset branch waits only 1
			// s before rebuilding the pad. Otherwise it stays at 3 s.
			float rotationTime = 3f;
			if (resetRocketAnim) {
				rotationTime = 1;
			}

			// Runs only when stage 1 is marked out and a reset is in progress. Alpha is pinned to
			// exactly 1 to undo any overshoot, and the stage flags, the reverse flag and the reset
			// flag are cleared before the pad is rebuilt. If rocket_anim1_out is false, neither
			// branch runs and the method ends after the fade-in with its flags unchanged.
			if (matInt_1 >= 1f && rocket_anim1_out && resetRocketAnim) {
				Debug.Log("###----DII_Stage2_FadeOut AAAA ... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
				matInt_1 = 1f;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);
				print ("DII-1 DDD  -- FadeoutColor: " + fadeOutColor.ToString());

				solid1_mat.color = fadeOutColor;
				solid2_mat.color = fadeOutColor;
				solid3_mat.color = fadeOutColor;

				rocket_anim1_out = false;
				rocket_anim2_out = false;

				ReverseCustomAnim = false;

				resetRocketAnim = false;
				hideResetButton ();

				rocket_anim1_available = true;
				rocket_anim2_available = false;
				rocket_anim3_available = false;

				rocketStage1Complete = false;
				
				Globals.Instance.currRocketStage = 1;

				StartCoroutine (rocketAnimButtonResetTimer (rotationTime, false));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 20f, 10f, false));

				yield return new WaitForSeconds (rotationTime);

				Debug.Log("   ---   DIIH_Stage2_FadeOut  -- Reverse!  --  resetRocketAnim: " + resetRocketAnim);
				// After the spin, each booster thruster's particle gradient gets alpha 1 at time
				// 0, falling to 0 at time 0.965.
				GradientAlphaKey[] deltaSTGrAlpha = new GradientAlphaKey[2];
				deltaSTGrAlpha [0] = new GradientAlphaKey (1.0f, 0.0f);
				deltaSTGrAlpha [1] = new GradientAlphaKey (0.0f, 0.965f);

				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject, deltaSTGrAlpha);
				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject, deltaSTGrAlpha);
				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject, deltaSTGrAlpha);
				
				// The rocket model is passed with speedFactor 3, so the pad reset runs at three
				// times its base timings.
				StartCoroutine (DII_Stage1ParticleControlREV (go.transform.parent.gameObject, 3));		

				
			}	else if (matInt_1 >= 1f && rocket_anim1_out && !resetRocketAnim) {
				// This is the reverse path without a reset. After a 3 s spin, the booster
				// thrusters are re-lit and taken off the ignore list, and stages 1 and 2 become
				// available. The rocket stays at stage 1 instead of rewinding to the pad.
				Debug.Log ("----DII_Stage1_FadeOut BBBB ... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
				StartCoroutine (rocketAnimButtonResetTimer (rotationTime, false));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 20f, 10f, false));

				yield return new WaitForSeconds (rotationTime);

				Debug.Log("   ---   DIIH_Stage2_FadeOut  -- Reverse!  --  resetRocketAnim: " + resetRocketAnim);
				GradientAlphaKey[] deltaSTGrAlpha = new GradientAlphaKey[2];
				deltaSTGrAlpha [0] = new GradientAlphaKey (1.0f, 0.0f);
				deltaSTGrAlpha [1] = new GradientAlphaKey (0.0f, 0.965f);

				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject, deltaSTGrAlpha);
				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject, deltaSTGrAlpha);
				setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject, deltaSTGrAlpha);

				go.transform.Find ("stage_01").Find ("solid_01").Find ("Delta_solid_01 thruster").gameObject.SetActive (true);
				go.transform.Find ("stage_01").Find ("solid_02").Find ("Delta_solid_02 thruster").gameObject.SetActive (true);
				go.transform.Find ("stage_01").Find ("solid_03").Find ("Delta_solid_03 thruster").gameObject.SetActive (true);

				removeAllfromIgnoreChildrenList ("Delta_solid_01 thruster");
				removeAllfromIgnoreChildrenList ("Delta_solid_02 thruster");
				removeAllfromIgnoreChildrenList ("Delta_solid_03 thruster");

				matInt_1 = 1f;

				rocket_anim2_out = false;

				ReverseCustomAnim = false;

				rocket_anim1_available = true;
				rocket_anim2_available = true;
				rocket_anim3_available = false;
				rocket_anim4_available = false;

				rocketStage1Complete = false;

				// This final wait holds the coroutine for another duration seconds after the state
				// is set.
				yield return new WaitForSeconds (duration);
			}
		} else {
			
			// The 1.05 factor makes alpha fall a little faster than 1/duration. With duration 5,
			// alpha reaches 0.01 after about 0.99 × 5 / 1.05 ≈ 4.71 s.
			while (matInt_1 > 0.010f) {

				matInt_1 -= Time.deltaTime / duration * 1.05f;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);

				solid1_mat.color = fadeOutColor;
				solid2_mat.color = fadeOutColor;
				solid3_mat.color = fadeOutColor;

				yield return null;
			}
			if (matInt_1 <= 0.010f) {
				Debug.Log ("----DII_Stage2_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
		
				// This path runs only when ReverseCustomAnim is false, so !ReverseCustomAnim
				// passes true. The spin's 10 and 20 are the 20 and 10 used when undoing this
				// stage, swapped.
				StartCoroutine (rocketAnimButtonResetTimer (4.2f, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY(go.transform.parent.gameObject, (4f), 10f, 20f, !ReverseCustomAnim));

				// The hidden booster bodies are added to the ignore list, and the stage becomes 2,
				// with stages 2 and 3 available.
				solid_1.SetActive (false);
				solid_2.SetActive (false);
				solid_3.SetActive (false);

				matInt_1 = 0f;
				rocket_anim2_out = true;
				rocket_anim3_out = false;

				rocket_anim1_available = false;
				rocket_anim2_available = true;
				rocket_anim3_available = true;

				addOncetoIgnoreChildrenList ("solid_01");
				addOncetoIgnoreChildrenList ("solid_02");
				addOncetoIgnoreChildrenList ("solid_03");

				Globals.Instance.currRocketStage = 2;
			
			}
		}
	}


	/// <summary>
	/// Fades stage_01's material for stage 3 separation. As in DII_Stage2_FadeOut, go holds
	/// stage_01 and stage_02, its parent is the rocket model, and ReverseCustomAnim chooses between
	/// fading in and fading out.
	/// </summary>
	public IEnumerator DII_Stage3_FadeOut (GameObject go, float duration)
	{
		Debug.Log ("====== DII_Stage3_FadeOut: (" + go.name + ", " + duration + ") ... ReverseCustomAnim: " + ReverseCustomAnim);
		GameObject stage_1 = go.transform.Find ("stage_01").gameObject;
		Material stage1_mat = stage_1.GetComponent<MeshRenderer> ().material;
		
		Debug.Log ("ReverseCustomAnim: " + ReverseCustomAnim);
		float matInt_1;

		// In reverse, stage_01 is shown again with alpha starting at 0, stage 2's K thruster is
		// hidden, and the liquid thruster's gradient is reset. The 1 s spin uses 30 and 20, the
		// forward values swapped.
		if (ReverseCustomAnim) {
			
			
			
			stage_1.SetActive (true);
			removeAllfromIgnoreChildrenList (stage_1.name);

			if (resetRocketAnim) {
				stage_1.transform.Find ("Delta_liquid thruster").gameObject.SetActive (false);
				addOncetoIgnoreChildrenList ("Delta_liquid thruster");
			}

			go.transform.Find ("stage_02").Find ("Delta_K_thruster").gameObject.SetActive (false);
			addOncetoIgnoreChildrenList ("Delta_K_thruster");

			StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, 1, 30f, 20f, !ReverseCustomAnim));


			GradientAlphaKey[] deltaSTGrAlpha = new GradientAlphaKey[2];
			deltaSTGrAlpha [0] = new GradientAlphaKey (1.0f, 0.0f);
			deltaSTGrAlpha [1] = new GradientAlphaKey (0.0f, 0.965f);
			
			setSingleParticleSystemAlphaColorKeys (go.transform.Find ("stage_01").Find ("Delta_liquid thruster").gameObject, deltaSTGrAlpha);

			matInt_1 = 0f;
			print ("DII-2 AAA -- GO.name: " + go.name);
		} else {
			matInt_1 = 1f;
		}


		Color fadeOutColor;
		if (ReverseCustomAnim) {
			Debug.Log ("DII-2 -- matInt_1: " + matInt_1 + " -- duration" + duration + " -- matInt_1: " + matInt_1);
			// Same fade-in as the boosters: deltaTime/duration per frame, so it takes about
			// duration seconds.
			while (matInt_1 < 1f) {
				matInt_1 += Time.deltaTime / duration;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);
				stage1_mat.color = fadeOutColor;
				
				yield return null;
			}
			
			
			// First step of the reset chain. ReverseCustomAnim and resetRocketAnim stay true and
			// rocket_anim1_out becomes true. Those are exactly the conditions DII_Stage2_FadeOut's
			// reset branch checks, so that call carries the rewind on down to the pad.
			if (matInt_1 >= 1f && rocket_anim3_out && resetRocketAnim) {
				Debug.Log ("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
				matInt_1 = 1f;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);
				stage1_mat.color = fadeOutColor;
				rocket_anim1_out = true;
				rocket_anim2_out = false;
				resetRocketAnim = true;
				ReverseCustomAnim = true;
				clipIsPlaying = false;
				
				rocket_anim1_available = true;
				rocket_anim2_available = true;
				rocket_anim3_available = false;

				// Speed -3 plays stage_1 backwards at triple speed. A 6 s clip runs in 2 s, and
				// the booster fade-in gets length/3 = 2 s to match.
				animat ["stage_1"].speed = -3f;

				animat.Play ("stage_1");
				disableAnimationButtons (animPanelBtnList);

				GameObject currModel = GameObject.Find (Globals.Instance.currModel);
				StartCoroutine (RocketShadowCtrl (currModel));
				StartCoroutine (DII_Stage2_FadeOut (DII_Root, animat["stage_1"].length/3f));	
			} else if (matInt_1 >= 1f && rocket_anim3_out && !resetRocketAnim) {
				// This is the reverse path without a reset. ReverseCustomAnim is still true when
				// read here, so enableRocketAnimButtons receives false. The flags then return the
				// rocket to stage 1, with stages 2 and 3 available.
				Debug.Log ("----DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
				enableRocketAnimButtons (!ReverseCustomAnim, animPanelBtnList);

				Globals.Instance.currRocketStage = 1;
				matInt_1 = 1f;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);
				stage1_mat.color = fadeOutColor;
				rocket_anim3_out = false;
				ReverseCustomAnim = false;
				clipIsPlaying = false;
				
				rocket_anim2_available = true;
				rocket_anim3_available = true;
				rocket_anim4_available = false;

				Globals.Instance.currRocketStage = 1;
			}
		} else {
			// The liquid thruster fades over 0.4 of duration while stage_01 fades at
			// deltaTime/duration per frame. With duration 5, the thruster is gone at 2 s and the
			// stage at about 4.95 s.
			StartCoroutine (fadeSingleParticleSystem (DII_Root.transform.Find ("stage_01").Find ("Delta_liquid thruster").gameObject, 1f, 0f, (duration*0.4f)));
			
			while (matInt_1 > 0.010f) {
				matInt_1 -= Time.deltaTime / duration;
				fadeOutColor = new Vector4 (0.8f, 0.8f, 0.8f, matInt_1);
				stage1_mat.color = fadeOutColor;
				yield return null;
			}
			
			if (matInt_1 <= 0.010f) {
				Debug.Log ("---- 999 DII_Stage1_FadeOut... Anim ENDED  -ReverseCustomAnim: " + ReverseCustomAnim);
				
				// Once stage_01 has faded, stage 2's K thruster is shown and taken off the ignore
				// list. The 4.2 s timer and the 4 s spin with 20 and 30 then start together.
				DII_Root.transform.Find ("stage_02").Find ("Delta_K_thruster").gameObject.SetActive (true);
				removeAllfromIgnoreChildrenList ("Delta_K_thruster");
				StartCoroutine (rocketAnimButtonResetTimer ((4.2f), !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, (4f), 20f, 30f, !ReverseCustomAnim));

				matInt_1 = 0f;
				// stage_01 is hidden and added to the ignore list. Stage 3 becomes current, with
				// only stages 3 and 4 available.
				stage_1.SetActive (false);
				addOncetoIgnoreChildrenList (stage_1.name);
				rocket_anim3_out = true;
				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;

				Globals.Instance.currRocketStage = 3;
			}
		}
		
	}
}
