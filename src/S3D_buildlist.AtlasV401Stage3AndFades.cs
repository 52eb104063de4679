/*
 * Drives the fairing, particle, material and shader fades and the model tilt for a staged rocket
 * display, all as coroutines started on this MonoBehaviour and timed per frame or by
 * WaitForSeconds. ATLASV401_Stage3_FadeOut ties them together: it fades the two fairing halves,
 * flips the shared stage flags (ReverseCustomAnim, rocket_anim3_out, resetRocketAnim and the
 * availability flags), and starts the rotation and button timer coroutines, or in a full reset
 * plays the stage_2 clip backwards and chains into ATLASV401_Stage2_FadeOut. The particle helpers
 * rewrite each system's color-over-lifetime alpha keys in 0.05 s steps while keeping its color
 * keys. The smoke-and-fire methods find thruster objects by fixed child names and start one child
 * fade per object, and objects hidden by a fade are added to the ignore-children list while shown
 * ones are taken off it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EasyJSON;

public partial class S3D_buildlist : MonoBehaviour {

	/// <summary>
	/// Runs one of two paths chosen by ReverseCustomAnim: forward fades the fairing halves out and
	/// marks stage 3 as shown; reverse fades them back in and then, by rocket_anim3_out and
	/// resetRocketAnim, either steps back one stage or starts a full reset. go needs a child
	/// 2nd_stage_centaur holding fairing_front and fairing_back, and a parent, since the rotation
	/// and the stage 2 fade act on go.transform.parent.
	/// </summary>
	public IEnumerator ATLASV401_Stage3_FadeOut(GameObject go, float duration){
		Debug.Log ("ATLASV401_Stage3_FadeOut go.name: " + go.name + "  --  ReverseCustomAnim: " + ReverseCustomAnim + "  --  rocket_anim3_out: " + rocket_anim3_out);

		GameObject stage_2 =  go.transform.Find ("2nd_stage_centaur").gameObject;
		GameObject fL =  stage_2.transform.Find ("fairing_front").gameObject;
		GameObject fR =  stage_2.transform.Find ("fairing_back").gameObject;
		// Reading .material gives each renderer its own material instance, so the fade changes
		// only these two fairing meshes.
		Material stage1A_mat = fL.GetComponent<MeshRenderer> ().material;
		Material stage1B_mat = fR.GetComponent<MeshRenderer> ().material;
		// Alpha starts at the far end from where the fade goes: 0 when bringing the fairings back,
		// 1 when hiding them.
		float matInt = (ReverseCustomAnim)? 0.0f : 1.0f ;
		// The fairings must be active and off the ignore list before the fade-in starts, or the
		// fade would run on objects that are not shown.
		if (ReverseCustomAnim) {
			fL.SetActive (true);
			fR.SetActive (true);

			removeAllfromIgnoreChildrenList (fL.name);
			removeAllfromIgnoreChildrenList (fR.name);
		}
		Color fadeOutColor;

		if (ReverseCustomAnim) {
			// Raises alpha once per frame by deltaTime/duration, so it reaches 1 after about
			// duration seconds; the last step can pass 1, and the 0.8 grey tint is kept
			// throughout.
			while (matInt < 1.0f) {
				matInt += (Time.deltaTime / duration);
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage1A_mat.color = fadeOutColor;
				stage1B_mat.color = fadeOutColor;
				yield return null; 
			}
			// The loop only exits with matInt at or above 1, so the branch rests on the flags;
			// with rocket_anim3_out false neither branch runs and the fairings stay shown with the
			// flags unchanged. Full reset: tilt back over 0.8 of a third of the stage_2 clip
			// length, restore white opaque fairings, play stage_2 backwards and fade stage 2 over
			// a third of its length, with the buttons disabled meanwhile.
			if (matInt >= 1.0f && rocket_anim3_out && resetRocketAnim) {
				// !ReverseCustomAnim is read while ReverseCustomAnim is still true, so the
				// rotation gets false; it turns from 30 to 20 degrees.
				StartCoroutine(rotateRocketModelAboutLocalY(go.transform.parent.gameObject, 0.8f*(animat ["stage_2"].length/3), 30.0f, 20.0f, !ReverseCustomAnim));	
				matInt = 1.0f;
				fadeOutColor = new Color (1.0f, 1.0f, 1.0f, matInt);
				stage1A_mat.color = fadeOutColor;
				stage1B_mat.color = fadeOutColor;
				rocket_anim3_out = false;
				ReverseCustomAnim = true;
				resetRocketAnim = true;

				rocket_anim2_available = true;
				rocket_anim3_available = true;

				clipIsPlaying = false;
				// A negative speed plays the clip backward, here at three times normal rate.
				animat ["stage_2"].speed = -3.0f;
				animat.Play ("stage_2");

				disableAnimationButtons(animPanelBtnList);
				Debug.Log ("StartCoroutine(ATLASV401_Stage1_FadeOut(ATLASV401_Root, (animat[stage_1].length / 3f )));  -- second argument: " + (animat ["stage_2"].length / 3.0f));
				StartCoroutine (ATLASV401_Stage2_FadeOut (go.transform.parent.gameObject, (animat ["stage_2"].length / 3.0f) ));
			} else if (matInt >= 1.0f && rocket_anim3_out && !resetRocketAnim ) {
				matInt = 1.0f;
				rocket_anim3_out = false;
				resetRocketAnim = false;
				rocket_anim2_available = true;
				rocket_anim3_available = true;

				// Both coroutines get !ReverseCustomAnim before the flag is cleared below, so they
				// receive false. With 3 s the buttons return after 3 × 1.3 = 3.9 s and the model
				// turns from 30 to 20 degrees.
				StartCoroutine(rocketAnimButtonResetTimer(3.0f, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, 3.0f, 30.0f, 20.0f, !ReverseCustomAnim));
				ReverseCustomAnim = false;
				clipIsPlaying = false;
				yield return new WaitForSeconds (duration);
			}
		} else {
			// Hiding runs 5% faster than showing and stops at 0.01 rather than 0. Example:
			// duration 2 at 60 frames per second lowers alpha by about 0.00875 per frame, so it
			// ends after about 114 frames, close to 1.9 s.
			while (matInt > 0.01f) {
				matInt -= ( (Time.deltaTime / duration) * 1.05f );
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage1A_mat.color = fadeOutColor;
				stage1B_mat.color = fadeOutColor;
				yield return null; 
			}
			if (matInt <= 0.01f)
			{
				// ReverseCustomAnim is false on this path, so both coroutines get true, and the
				// model turns from 20 to 30 degrees, the opposite of the one-step reverse.
				StartCoroutine (rocketAnimButtonResetTimer(3.0f, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, 3.0f, 20.0f, 30.0f, !ReverseCustomAnim));

				matInt = 0.0f;
				// Hiding the fairings and adding their names to the ignore list keeps them out
				// while stage 3 is shown; the reverse path undoes both before fading back in.
				fL.SetActive (false);
				fR.SetActive (false);

				addOncetoIgnoreChildrenList (fL.name);
				addOncetoIgnoreChildrenList (fR.name);

				// After this only the stage 3 action stays available, and the shared stage counter
				// is set to 2.
				rocket_anim3_out = true;
				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				Globals.Instance.currRocketStage = 2;
			}
		}

	}


	/// <summary>
	/// Forces the start color fully opaque and replaces only the alpha keys of the
	/// color-over-lifetime gradient, keeping its color keys. tr must carry a ParticleSystem.
	/// </summary>
	public void setColorOverLifetimeGradientAlpha(Transform tr, GradientAlphaKey [] alphaKeyArray){
		ParticleSystem PS = tr.GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		PS.startColor = new Color (PS.startColor.r, PS.startColor.g, PS.startColor.b, 1.0f);
		// The module is a struct handle; assigning its color pushes the gradient to the particle
		// system.
		ParticleSystem.ColorOverLifetimeModule lifetimeColModule = PS.colorOverLifetime;
		Gradient tempGradient = PS.colorOverLifetime.color.gradient;
		// The gradient read here is a copy, so it is assigned back to the module.
		tempGradient.SetKeys (PS.colorOverLifetime.color.gradient.colorKeys, alphaKeyArray);
		lifetimeColModule.color = tempGradient;
	}



	/// <summary>
	/// Fades one particle system by rewriting a two-key alpha gradient every 0.05 s. The color keys
	/// are read once here and reused, so color key changes made meanwhile are overwritten. Example
	/// with startA 1, endA 0, seconds 1: the first step sets the birth key to 1 − 0.05 = 0.95, and
	/// about 20 steps later it is near 0 before the final keys are set.
	/// </summary>
	public IEnumerator fadeSingleParticleSystem(GameObject go, float startA, float endA, float seconds){
		float alpha = 0.0f;
		float deltaTime = 0.0f;
		ParticleSystem PS = go.transform.GetComponent (typeof(ParticleSystem)) as ParticleSystem;

		Gradient tempGradient = new Gradient ();
		GradientAlphaKey[] grAlpha = new GradientAlphaKey[2];
		GradientColorKey[] grColor = PS.colorOverLifetime.color.gradient.colorKeys;
		grAlpha [0] = new GradientAlphaKey (startA, 0.0f);
		grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
		tempGradient.SetKeys (grColor, grAlpha);

		ParticleSystem.ColorOverLifetimeModule lifetimeColModule = PS.colorOverLifetime;
		lifetimeColModule.color = tempGradient;

		while (deltaTime < seconds) {
			// Time advances by a fixed 0.05 per step rather than by measured time, so the fade
			// lasts at least seconds and longer when frames run slow.
			deltaTime += 0.05f;
			alpha = Mathf.Abs (startA - endA)*1.0f - deltaTime/seconds; 

			grAlpha [0] = new GradientAlphaKey (alpha, 0.0f);
			grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
			tempGradient.SetKeys (grColor, grAlpha);
			lifetimeColModule = PS.colorOverLifetime;
			lifetimeColModule.color = tempGradient;
			yield return new WaitForSeconds (0.05f);
		}
		// Both keys at endA leave the whole lifetime at one alpha, replacing the gradient used
		// during the fade.
		grAlpha [0] = new GradientAlphaKey (endA, 0.0f);
		grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
		tempGradient.SetKeys (grColor, grAlpha);
		lifetimeColModule = PS.colorOverLifetime;
		lifetimeColModule.color = tempGradient;
		yield return false;  
	}


	/// <summary>
	/// Same fade as the overload above, but the two keys sit at startT and endT during the fade;
	/// the final keys go back to times 0 and 1.
	/// </summary>
	public IEnumerator fadeSingleParticleSystem(GameObject go, float startA, float startT, float endA, float endT, float seconds){
		float alpha = 0.0f;
		float deltaTime = 0.0f;
		ParticleSystem PS = go.transform.GetComponent (typeof(ParticleSystem)) as ParticleSystem;

		Gradient tempGradient = new Gradient ();
		GradientAlphaKey[] grAlpha = new GradientAlphaKey[2];
		GradientColorKey[] grColor = PS.colorOverLifetime.color.gradient.colorKeys;
		grAlpha [0] = new GradientAlphaKey (startA, startT);
		grAlpha [1] = new GradientAlphaKey (endA, endT);
		tempGradient.SetKeys (grColor, grAlpha);

		ParticleSystem.ColorOverLifetimeModule lifetimeColModule = PS.colorOverLifetime;
		lifetimeColModule.color = tempGradient;

		while (deltaTime < seconds) {
			deltaTime += 0.05f;
			alpha = Mathf.Abs (startA - endA)*1.0f - deltaTime/seconds; 

			grAlpha [0] = new GradientAlphaKey (alpha, startT);
			grAlpha [1] = new GradientAlphaKey (endA, endT);
			tempGradient.SetKeys (grColor, grAlpha);
			lifetimeColModule = PS.colorOverLifetime;
			lifetimeColModule.color = tempGradient;
			yield return new WaitForSeconds (0.05f);
		}
		grAlpha [0] = new GradientAlphaKey (endA, 0.0f);
		grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
		tempGradient.SetKeys (grColor, grAlpha);
		lifetimeColModule = PS.colorOverLifetime;
		lifetimeColModule.color = tempGradient;
		yield return false;  
	}



	/// <summary>
	/// Replaces the alpha keys with a copy of alphaKeyArray while keeping the current color keys;
	/// unlike setColorOverLifetimeGradientAlpha it leaves the start color alone.
	/// </summary>
	public void setSingleParticleSystemAlphaColorKeys(GameObject go, GradientAlphaKey [] alphaKeyArray){
		ParticleSystem PS = go.transform.GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		ParticleSystem.ColorOverLifetimeModule lifetimeColModule;



		Gradient tempGradient = new Gradient ();
		GradientAlphaKey[] grAlpha = new GradientAlphaKey[alphaKeyArray.Length];
		GradientColorKey[] grColor = PS.colorOverLifetime.color.gradient.colorKeys;
		for(int i=0; i < alphaKeyArray.Length; i++){
			grAlpha [i] = alphaKeyArray[i];
		}
		tempGradient.SetKeys (grColor, grAlpha);
		lifetimeColModule = PS.colorOverLifetime;
		lifetimeColModule.color = tempGradient;
	}


	/// <summary>
	/// Fades the color-over-lifetime alpha of every direct child of go together. Each child needs a
	/// ParticleSystem whose gradient has at least two alpha keys, or the lookups below throw. The
	/// first pass keeps each child's own key times; the loop then moves the keys to startT and
	/// endT.
	/// </summary>
	public IEnumerator fadeParticleSystemChildren(GameObject go, float startA, float startT, float endA, float endT, float seconds){
		ParticleSystem[] PSArray = new ParticleSystem[go.transform.childCount];


		float alpha = 0.0f;
		float deltaTime = 0.0f;

		Gradient tempGradient = new Gradient ();
		GradientAlphaKey[] grAlpha = new GradientAlphaKey[2];
		ParticleSystem.ColorOverLifetimeModule lifetimeColModule;

		for(int i=0; i < PSArray.Length; i++){
			PSArray[i] = go.transform.GetChild(i).GetComponent (typeof(ParticleSystem)) as ParticleSystem;
			grAlpha [0] = new GradientAlphaKey (startA, PSArray [i].colorOverLifetime.color.gradient.alphaKeys [0].time);
			grAlpha [1] = new GradientAlphaKey (endA, PSArray [i].colorOverLifetime.color.gradient.alphaKeys [1].time);
			// One Gradient and key array are reused for all children; each child's own color keys
			// are set into it before it is assigned, so colors stay per child.
			tempGradient.SetKeys (PSArray[i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
			lifetimeColModule = PSArray[i].colorOverLifetime;
			lifetimeColModule.color = tempGradient;
		}

		while (deltaTime < seconds) {
			deltaTime += 0.05f;
			alpha = Mathf.Abs (startA - endA)*1.0f - deltaTime/seconds; 

			for (int i = 0; i < PSArray.Length; i++) {
				grAlpha [0] = new GradientAlphaKey (alpha, startT);
				grAlpha [1] = new GradientAlphaKey (endA, endT);
				tempGradient.SetKeys (PSArray [i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
				lifetimeColModule = PSArray [i].colorOverLifetime;
				lifetimeColModule.color = tempGradient;
			}
			yield return new WaitForSeconds (0.05f);
		}

		// Unlike the single-system fade, this end step keeps the keys at startT and endT.
		for (int i = 0; i < PSArray.Length; i++) {
			grAlpha [0] = new GradientAlphaKey (endA, startT);
			grAlpha [1] = new GradientAlphaKey (endA, endT);
			tempGradient.SetKeys (PSArray [i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
			lifetimeColModule = PSArray [i].colorOverLifetime;
			lifetimeColModule.color = tempGradient;
		}
	}


	/// <summary>
	/// Same as the overload above, with the keys fixed at times 0 and 1 during and after the fade;
	/// this is the form the smoke-and-fire methods start.
	/// </summary>
	public IEnumerator fadeParticleSystemChildren(GameObject go, float startA, float endA, float seconds){
		ParticleSystem[] PSArray = new ParticleSystem[go.transform.childCount];


		float alpha = 0.0f;
		float deltaTime = 0.0f;

		Gradient tempGradient = new Gradient ();
		GradientAlphaKey[] grAlpha = new GradientAlphaKey[2];

		ParticleSystem.ColorOverLifetimeModule lifetimeColModule;

		for(int i=0; i < PSArray.Length; i++){
			PSArray[i] = go.transform.GetChild(i).GetComponent (typeof(ParticleSystem)) as ParticleSystem;
			grAlpha [0] = new GradientAlphaKey (startA, PSArray [i].colorOverLifetime.color.gradient.alphaKeys [0].time);
			grAlpha [1] = new GradientAlphaKey (endA, PSArray [i].colorOverLifetime.color.gradient.alphaKeys [1].time);
			tempGradient.SetKeys (PSArray[i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
			lifetimeColModule = PSArray[i].colorOverLifetime;
			lifetimeColModule.color = tempGradient;
		}

		while (deltaTime < seconds) {
			deltaTime += 0.05f;
			alpha = Mathf.Abs (startA - endA)*1.0f - deltaTime/seconds; 

			for (int i = 0; i < PSArray.Length; i++) {
				grAlpha [0] = new GradientAlphaKey (alpha, 0.0f);
				grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
				tempGradient.SetKeys (PSArray [i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
				lifetimeColModule = PSArray [i].colorOverLifetime;
				lifetimeColModule.color = tempGradient;
			}
			yield return new WaitForSeconds (0.05f);
		}

		for (int i = 0; i < PSArray.Length; i++) {
			grAlpha [0] = new GradientAlphaKey (endA, 0.0f);
			grAlpha [1] = new GradientAlphaKey (endA, 1.0f);
			tempGradient.SetKeys (PSArray [i].colorOverLifetime.color.gradient.colorKeys, grAlpha);
			lifetimeColModule = PSArray [i].colorOverLifetime;
			lifetimeColModule.color = tempGradient;
		}
	}



	/// <summary>
	/// Fades the first material's alpha on go and on each direct child that has a Renderer; go
	/// itself must have a Renderer. Example with startA 1, endA 0, seconds 0.5: each 0.05 s step
	/// sets alpha to |1 − deltaTime/0.5|, so 0.9, 0.8 and on down to about 0, then endA is set
	/// exactly.
	/// </summary>
	public IEnumerator fadeChildren(GameObject go, float startA, float endA, float seconds){
		// Slot 0 is this object's own material; the children with a Renderer fill the next slots,
		// and only the first numObjectsToFade slots are faded.
		Material[] materialArray = new Material[go.transform.childCount+1];


		float deltaTime = 0.0f;
		float alpha = 0.0f;
		Color tempColor;
		int numObjectsToFade = 0;

		// Renderer.materials hands back instanced materials, so the fade touches only these
		// objects.
		materialArray [0] = go.GetComponent<Renderer> ().materials[0];
		tempColor = materialArray [0].color;
		materialArray [0].color = new Color (tempColor.r, tempColor.g, tempColor.b, startA);
		numObjectsToFade++;

		for (int i = 1; i < materialArray.Length; i++) {
			// Children without a Renderer are skipped without leaving a gap, so slots past
			// numObjectsToFade may stay null.
			if (go.transform.GetChild (i - 1).gameObject.GetComponent<Renderer> () != null) {
				materialArray [numObjectsToFade] = go.transform.GetChild (i - 1).gameObject.GetComponent<Renderer> ().materials [0];	
				tempColor = materialArray [numObjectsToFade].color;
				materialArray [numObjectsToFade].color = new Color (tempColor.r, tempColor.g, tempColor.b, startA);
				numObjectsToFade++;
			} 
		}
	 
		while (deltaTime < seconds) {
			deltaTime += 0.05f;
			alpha = Mathf.Abs( (startA - endA) * 1.0f - deltaTime/seconds); 
			 
			for(int i = 0; i < numObjectsToFade; i++){
				tempColor = materialArray [i].color;
				materialArray [i].color = new Color (tempColor.r, tempColor.g, tempColor.b, alpha);
			}//for-i
			yield return new WaitForSeconds (0.05f);
		}//while-loop deltaTime

		for (int i = 0; i < numObjectsToFade; i++) {
			tempColor = materialArray [i].color;
			materialArray [i].color = new Color (tempColor.r, tempColor.g, tempColor.b, endA);
		}

		yield return false;
	}


	/// <summary>
	/// Fades a shader float named _FanOpacityFalloff on go's first material instead of the color
	/// alpha, with the same 0.05 s steps and |(startA − endA) − t/seconds| curve as fadeChildren.
	/// setActive true shows the renderer before the fade; false hides it after the fade so the
	/// fade-out stays visible.
	/// </summary>
	public IEnumerator fadeFans(GameObject go, float startA, float endA, float seconds, bool setActive = false){
		float deltaTime = 0.0f;

		float alpha = 0.0f;
		go.GetComponent<Renderer> ().materials[0].SetFloat("_FanOpacityFalloff", (startA));

		if (setActive) {
			// Outside manual mode the object's name is also taken off the ignore-children list on
			// show and put back on hide; in manual mode the list is left as is.
			if(!Globals.Instance.isManualMode){
				removeAllfromIgnoreChildrenList (go.gameObject.name);
			}
			go.transform.GetComponent<MeshRenderer> ().enabled = setActive;
		}


		while (deltaTime < seconds) {
			deltaTime += 0.05f;
			alpha = Mathf.Abs ( (startA - endA) * 1.0f - deltaTime / seconds);
			go.GetComponent<Renderer> ().materials [0].SetFloat ("_FanOpacityFalloff", alpha);
			yield return new WaitForSeconds (0.05f);
		}

		go.GetComponent<Renderer> ().materials [0].SetFloat ("_FanOpacityFalloff", endA);

		if (!setActive) {
			if(!Globals.Instance.isManualMode){
				addOncetoIgnoreChildrenList (go.gameObject.name);
			}
			go.transform.GetComponent<MeshRenderer> ().enabled = setActive;
		}

		yield return false;
	}

	/// <summary>
	/// Waits 1.3 times the given time before re-enabling the animation buttons, so with 3 s they
	/// come back after 3.9 s, later than the 3 s rotation started alongside it.
	/// </summary>
	public IEnumerator rocketAnimButtonResetTimer(float seconds, bool reverseCustomAnim){
		float scaleFactor = 1.3f;

		Debug.Log ("***^^^***  -- rocketAnimButtonResetTimer  - wait " + seconds * scaleFactor + " seconds, then enable buttons");

		yield return new WaitForSeconds (seconds * scaleFactor); 


		Debug.Log ("***^^^***  -- rocketAnimButtonResetTimer  - waited for " + seconds * scaleFactor + " seconds, now enabling buttons.  -- reverseCustomAnim: " + reverseCustomAnim );
		enableRocketAnimButtons (reverseCustomAnim, animPanelBtnList);
	}
		

	/// <summary>
	/// Turns go about the world z axis through its own position in 0.1 s steps of deltaAngle × 0.1
	/// / duration degrees each. Example: duration 3, start 30, end 20 gives −10 × 0.1 / 3 ≈ −0.33
	/// degrees per step over 30 steps. The angle arguments only set the size and sign of the turn;
	/// the object's current rotation is not read at the start.
	/// </summary>
	public IEnumerator rotateRocketModelAboutLocalY(GameObject go, float duration, float startAngle, float endAngle, bool ReverseCustomAnim) {
		float deltaTime = 0.0f;
		float stepSize = 0.1f;
		float deltaAngle = endAngle - startAngle;
		float totalAngle = startAngle;

		Debug.Log ("rotateRocketModelAboutY -- go.name: " + go.name + "  --  duration: " + duration + "  --  startAngle: " + startAngle + " -- endAngle: " + endAngle + "  -- deltaAngle: " + deltaAngle + "  -- ReverseCustomAnim: "+ ReverseCustomAnim);

		while (deltaTime < duration) {
			go.transform.RotateAround (go.transform.position, new Vector3 (0,0,1), deltaAngle*(stepSize/ duration));
			deltaTime += stepSize;
			totalAngle += deltaAngle*(stepSize/ duration);
			// Stops early once the z euler angle is within 0.2 degrees of 360 − endAngle, for
			// endAngle 20 that is near 340, then snaps z to −endAngle, which is the same heading.
			if (Mathf.Abs (Mathf.Abs (go.transform.eulerAngles.z) - Mathf.Abs (360.0f - endAngle)) < 0.2f) {
				Debug.Log ("~~~~~~~~~~~~~~~~~  End of rotation");
				Vector3 euler = go.transform.eulerAngles;
				if (euler.z != endAngle) {
					euler.z = -1.0f * endAngle;
					go.transform.eulerAngles = euler;
				}
				break;
			}
			yield return new WaitForSeconds (stepSize);
		}

		yield return false;
	}
		

	/// <summary>
	/// Fades both thrusters and their smoke at once: each call covers the direct children of one
	/// object, so a thruster call includes its Thruster Smoke child and the smoke call covers that
	/// child's own emitters. All four coroutines start in the same frame and the method returns at
	/// once. A missing name makes Find return null and the .gameObject access throw.
	/// </summary>
	public void fadeAtlasV401Stage1SmokeAndFire(GameObject go, float fadeTime, float startA, float endA){
		GameObject solidsRoot = go.transform.Find ("_root").Find ("Atlas401 Thruster").gameObject;
		GameObject thruster1 = solidsRoot.transform.Find ("Thruster").gameObject;
		GameObject thruster2 = solidsRoot.transform.Find ("Thruster (1)").gameObject;

		GameObject thrusterSmoke1 = solidsRoot.transform.Find ("Thruster").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke2 = solidsRoot.transform.Find ("Thruster (1)").transform.Find ("Thruster Smoke").gameObject;

		StartCoroutine(fadeParticleSystemChildren(thruster1,  startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster2,  startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke1, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke2, startA, endA, fadeTime));
	}


	/// <summary>
	/// Same pattern with seven thrusters, Thruster through Thruster (6) under _root/Atlas Thruster,
	/// and a Thruster Smoke under each, giving fourteen parallel fades. Every name looked up must
	/// exist, or the method throws before any fade starts.
	/// </summary>
	public void fadeAtlasV551Stage1SmokeAndFire(GameObject go, float fadeTime, float startA, float endA){
		GameObject solidsRoot = go.transform.Find ("_root").Find ("Atlas Thruster").gameObject;
		GameObject thruster1 = solidsRoot.transform.Find ("Thruster").gameObject;
		GameObject thruster2 = solidsRoot.transform.Find ("Thruster (1)").gameObject;
		GameObject thruster3 = solidsRoot.transform.Find ("Thruster (2)").gameObject;
		GameObject thruster4 = solidsRoot.transform.Find ("Thruster (3)").gameObject;
		GameObject thruster5 = solidsRoot.transform.Find ("Thruster (4)").gameObject;
		GameObject thruster6 = solidsRoot.transform.Find ("Thruster (5)").gameObject;
		GameObject thruster7 = solidsRoot.transform.Find ("Thruster (6)").gameObject;


		GameObject thrusterSmoke1 = solidsRoot.transform.Find ("Thruster").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke2 = solidsRoot.transform.Find ("Thruster (1)").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke3 = solidsRoot.transform.Find ("Thruster (2)").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke4 = solidsRoot.transform.Find ("Thruster (3)").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke5 = solidsRoot.transform.Find ("Thruster (4)").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke6 = solidsRoot.transform.Find ("Thruster (5)").transform.Find ("Thruster Smoke").gameObject;
		GameObject thrusterSmoke7 = solidsRoot.transform.Find ("Thruster (6)").transform.Find ("Thruster Smoke").gameObject;


		GameObject solid1_thruster = go.transform.Find ("_root").transform.Find ("1st_stage").transform.Find ("solid_01").Find("solid_01 Thruster").gameObject;
		GameObject solid2_thruster = go.transform.Find ("_root").transform.Find ("1st_stage").transform.Find ("solid_02").Find("solid_02 Thruster").gameObject;
		GameObject solid3_thruster = go.transform.Find ("_root").transform.Find ("1st_stage").transform.Find ("solid_03").Find("solid_03 Thruster").gameObject;
		GameObject solid4_thruster = go.transform.Find ("_root").transform.Find ("1st_stage").transform.Find ("solid_04").Find("solid_04 Thruster").gameObject;
		GameObject solid5_thruster = go.transform.Find ("_root").transform.Find ("1st_stage").transform.Find ("solid_05").Find("solid_05 Thruster").gameObject;


		StartCoroutine(fadeParticleSystemChildren(thruster1, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster2, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster3, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster4, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster5, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster6, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thruster7, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke1, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke2, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke3, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke4, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke5, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke6, startA, endA, fadeTime));
		StartCoroutine(fadeParticleSystemChildren(thrusterSmoke7, startA, endA, fadeTime));
	}
}
