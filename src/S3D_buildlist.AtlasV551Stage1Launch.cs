/*
 * Plays a scripted launch of a rocket model as one timed coroutine, and adds helpers that fade the
 * thruster or gantry particle systems and one that writes particle alpha keys. The coroutine walks
 * a fixed child hierarchy under the given object by name and switches groups of particles on in
 * stages separated by WaitForSeconds. It hands the parallel work (gantry fade, hose and fan
 * rotation, smoke fades, rocket motion) to separate coroutines started on this same MonoBehaviour,
 * so all of them stop if it is disabled or destroyed. The reset runs first, so alpha keys are in
 * place before any thruster system is activated, and the sequence ends by writing the rocket_anim
 * flags and the global rocket stage. Every Find chain assumes the named children exist:
 * Transform.Find returns null for a missing name, so the next .gameObject or Find call throws and
 * the sequence stops at that step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vuforia;

public partial class S3D_buildlist : MonoBehaviour
{
	/// <summary>
	/// The waits in this coroutine add up to 4.5 + 1 + 2.16 + 1.66 + 0.4 + 3 + 2 = 14.72 seconds
	/// before the flags change. The coroutines it starts keep running alongside it. go must
	/// directly hold "Tunnel Smoke", "Gantry Smoke", "Gantry_Atlas", "Thruster_Collider" and
	/// "_root".
	/// </summary>
	public IEnumerator ATLASV551_Stage1ParticleControlFWD (GameObject go, float duration) {

		Debug.Log ("^%^%^%^%^%^%^% Particle Control FWD AAA");

		// Tunnel smoke is switched on before the reset below. Transform.Find also reaches inactive
		// children, so the reset can write keys on systems that are activated only later.
		go.transform.Find ("Tunnel Smoke").gameObject.SetActive (true);
		removeAllfromIgnoreChildrenList ("Tunnel Smoke");
		// Keys are written here, before Gantry Smoke and the thrusters are activated further down,
		// so those systems start from these keys rather than from whatever a later fade step in
		// this sequence left on them.
		resetAtlasV551Stage1ParticleFades (go);

		yield return new WaitForSeconds (4.5f);

		go.transform.Find ("Gantry Smoke").gameObject.SetActive (true);
		removeAllfromIgnoreChildrenList ("Gantry Smoke");
		yield return new WaitForSeconds (1f);

		// These names go to the helper before the matching objects are switched on in the block
		// below. Each name is passed once, even though "Orange Outer", "fire smoke", "white smoke"
		// and "Thruster Smoke" each exist under all seven thrusters.
		go.transform.Find ("_root").Find ("Atlas Thruster").gameObject.SetActive (true);
		removeAllfromIgnoreChildrenList ("Atlas Thruster");
		removeAllfromIgnoreChildrenList ("Thruster (1)");
		removeAllfromIgnoreChildrenList ("Thruster (2)");
		removeAllfromIgnoreChildrenList ("Thruster (3)");
		removeAllfromIgnoreChildrenList ("Thruster (4)");
		removeAllfromIgnoreChildrenList ("Thruster (5)");
		removeAllfromIgnoreChildrenList ("Thruster (6)");
		removeAllfromIgnoreChildrenList ("Orange Outer");
		removeAllfromIgnoreChildrenList ("fire smoke");
		removeAllfromIgnoreChildrenList ("white smoke");
		removeAllfromIgnoreChildrenList ("Thruster Smoke");

		// Each of the seven thrusters (Thruster and Thruster (1) to (6)) is switched on with its
		// Orange Outer and its two smoke systems. The parent "Thruster Smoke" is never activated
		// here, so fire smoke and white smoke show only if it is already active in the scene.
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (1)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (2)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (3)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (4)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (5)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (6)").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Orange Outer").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Thruster Smoke").Find ("fire smoke").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Thruster Smoke").Find ("white smoke").gameObject.SetActive (true);

		// After 2.16 s of thruster fire the five solid-stage fan objects appear. They begin
		// rotating only after the gantry has gone, through rotateFan further down.
		yield return new WaitForSeconds (2.16f);

		go.transform.Find ("_root").Find ("1st_stage").Find ("solid_01").Find ("thruster_fan_1").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("1st_stage").Find ("solid_02").Find ("thruster_fan_2").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("1st_stage").Find ("solid_03").Find ("thruster_fan_3").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("1st_stage").Find ("solid_04").Find ("thruster_fan_4").gameObject.SetActive (true);
		go.transform.Find ("_root").Find ("1st_stage").Find ("solid_05").Find ("thruster_fan_5").gameObject.SetActive (true);
		removeAllfromIgnoreChildrenList ("thruster_fan_1");
		removeAllfromIgnoreChildrenList ("thruster_fan_2");
		removeAllfromIgnoreChildrenList ("thruster_fan_3");
		removeAllfromIgnoreChildrenList ("thruster_fan_4");
		removeAllfromIgnoreChildrenList ("thruster_fan_5");
		// "Atlas Thruster" is passed a second time here; the first time was when the thrusters
		// were lit.
		removeAllfromIgnoreChildrenList ("Atlas Thruster");

		// gantryFadeTime drives the gantry fade, the hose rotations and the rocket move together.
		// It is also the wait before the gantry is deactivated.
		float gantryFadeTime = 1.66f;

		// The gantry fade runs for 0.9 × 1.66 = 1.494 s, so it reaches its end value about 0.17 s
		// before the wait below ends and the gantry is switched off.
		StartCoroutine(fadeChildren(go.transform.Find("Gantry_Atlas").gameObject, 1f, 0f, 0.9f*gantryFadeTime));

		// All five hoses get the same -40 value over the full 1.66 s, each in its own coroutine.
		StartCoroutine(rotateHoses(go.transform.Find("Gantry_Atlas").Find("hose_01").gameObject, gantryFadeTime, -40f));
		StartCoroutine(rotateHoses(go.transform.Find("Gantry_Atlas").Find("hose_02").gameObject, gantryFadeTime, -40f));
		StartCoroutine(rotateHoses(go.transform.Find("Gantry_Atlas").Find("hose_03").gameObject, gantryFadeTime, -40f));
		StartCoroutine(rotateHoses(go.transform.Find("Gantry_Atlas").Find("hose_04").gameObject, gantryFadeTime, -40f));
		StartCoroutine(rotateHoses(go.transform.Find("Gantry_Atlas").Find("hose_05").gameObject, gantryFadeTime, -40f));

		// Both smoke groups use (1, 0, 0.66), the same triple that
		// fadeAtlasV551GantrySmokeParticles uses per system. Here the group object is passed, and
		// the fade covers its children.
		StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Gantry Smoke").gameObject, 1f, 0f, 0.66f));
		StartCoroutine(fadeParticleSystemChildren(go.transform.Find("Tunnel Smoke").gameObject, 1f, 0f, 0.66f));

		// The collider is not deactivated but moved to world position y = -1000, far from the
		// model. Transform.position is in world space, so this holds wherever go sits.
		go.transform.Find ("Thruster_Collider").position = new Vector3(0, -1000f, 0);

		// _root moves by (0, 0.045, 0) over the same 1.66 s. Everything under it, including the
		// lit thrusters and the fans, moves with it.
		StartCoroutine(moveRocket(go.transform.Find("_root").gameObject, new Vector3(0, 0.045f, 0) , gantryFadeTime));

		yield return new WaitForSeconds (gantryFadeTime);

		// The gantry is switched off only after its fade has had the full gantryFadeTime. Its name
		// then goes to addOncetoIgnoreChildrenList, unlike the objects switched on above, whose
		// names go to removeAllfromIgnoreChildrenList.
		go.transform.Find("Gantry_Atlas").gameObject.SetActive(false);
		addOncetoIgnoreChildrenList("Gantry_Atlas");

		// The reset timer gets 5.5 s starting here. The rest of this coroutine waits 0.4 + 3 + 2 =
		// 5.4 s before setting the flags.
		StartCoroutine (rocketAnimButtonResetTimer (5.5f, true));
		StartCoroutine (rotateRocketModelAboutLocalY (go, 5f, 0f, 10f, true));

		yield return new WaitForSeconds (0.4f);

		// fanRotateTime = 5 − 0.4 = 4.6 s. The fans start after the 0.4 s wait, so their span ends
		// together with the 5 s span given to the model rotation started just before it.
		float fanRotateTime = 5f-0.4f;

		// All five fans get the same 4.6 s and the same value 74, each in its own coroutine.
		StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_01").Find("thruster_fan_1").gameObject, fanRotateTime, 74));
		StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_02").Find("thruster_fan_2").gameObject, fanRotateTime, 74));
		StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_03").Find("thruster_fan_3").gameObject, fanRotateTime, 74));
		StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_04").Find("thruster_fan_4").gameObject, fanRotateTime, 74));
		StartCoroutine(rotateFan(go.transform.Find("_root").Find("1st_stage").Find("solid_05").Find("thruster_fan_5").gameObject, fanRotateTime, 74));





		// The five solid thrusters and the two liquid thrusters light 0.4 s after the gantry is
		// removed. Their names go to the helper after activation, the opposite order to the Atlas
		// Thruster block above.
		go.transform.Find("_root").Find("1st_stage").Find("solid_01").Find("solid_01 Thruster").gameObject.SetActive(true);
		go.transform.Find("_root").Find("1st_stage").Find("solid_02").Find("solid_02 Thruster").gameObject.SetActive(true);
		go.transform.Find("_root").Find("1st_stage").Find("solid_03").Find("solid_03 Thruster").gameObject.SetActive(true);
		go.transform.Find("_root").Find("1st_stage").Find("solid_04").Find("solid_04 Thruster").gameObject.SetActive(true);
		go.transform.Find("_root").Find("1st_stage").Find("solid_05").Find("solid_05 Thruster").gameObject.SetActive(true);

		go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters").Find("liquid_01 Thruster").gameObject.SetActive(true);
		go.transform.Find("_root").Find("1st_stage").Find("Liquid Thrusters").Find("liquid_02 Thruster").gameObject.SetActive(true);

		removeAllfromIgnoreChildrenList("solid_01 Thruster");
		removeAllfromIgnoreChildrenList("solid_02 Thruster");
		removeAllfromIgnoreChildrenList("solid_03 Thruster");
		removeAllfromIgnoreChildrenList("solid_04 Thruster");
		removeAllfromIgnoreChildrenList("solid_05 Thruster");
		removeAllfromIgnoreChildrenList("liquid_01 Thruster");
		removeAllfromIgnoreChildrenList("liquid_02 Thruster");

		// After 3 s of full burn the smoke-and-fire fade is started. It is not awaited, and the 2
		// s wait that follows gives it that long before the flags change.
		yield return new WaitForSeconds(3f);

		fadeAtlasV551Stage1SmokeAndFire(go, 2f, 1f, 0f);

		yield return new WaitForSeconds(2.00f);

		Debug.Log ("rocket_anim1_out = true;");
		// The flags are written only after every wait: 1 and 2 become available, 3 and 4 are
		// blocked, and the global stage returns to 0.
		rocket_anim1_out = true;

		rocket_anim1_available = true;
		rocket_anim2_available = true;
		rocket_anim3_available = false;
		rocket_anim4_available = false;
		Globals.Instance.currRocketStage = 0;

		// The flags are already set before this yield. Unity treats a yielded value that is not a
		// yield instruction as a one-frame wait, after which the coroutine finishes.
		yield return false;
	}

	/// <summary>
	/// atlasGO must be the "Atlas Thruster" object itself, since "Thruster" and "Thruster (1)" to
	/// "(6)" are looked up as its direct children. It starts 21 independent coroutines, three per
	/// thruster, and returns at once while the fades run over the following frames.
	/// </summary>
	public void fadeAtlas551ThrusterParticles(GameObject atlasGO){

		// Every call here passes (0, 1, 1), whereas the fade-outs elsewhere in this file pass (1,
		// 0, t).
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (1)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (2)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (2)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (2)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (3)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (3)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (3)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (4)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (4)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (4)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (5)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (5)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (5)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (6)").Find("Orange Outer").gameObject, 0f, 1.00f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (6)").Find("Thruster Smoke").Find("fire smoke").gameObject, 0f, 1f, 1.00f));
		StartCoroutine(fadeSingleParticleSystem(atlasGO.transform.Find("Thruster (6)").Find("Thruster Smoke").Find("white smoke").gameObject, 0f, 1f, 1.00f));

	}


	/// <summary>
	/// gantryGO must be the "Gantry Smoke" object: these seven child names match the ones given
	/// alpha keys under go's "Gantry Smoke" in resetAtlasV551Stage1ParticleFades. Each system fades
	/// in its own coroutine, and the method returns immediately.
	/// </summary>
	public void fadeAtlasV551GantrySmokeParticles(GameObject gantryGO){

		// All seven use (1, 0, 0.66), the same triple the launch coroutine passes when it fades
		// the whole Gantry Smoke group.
		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (1)").gameObject), 1f, 0f, 0.66f));
		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (1 dark)").gameObject), 1f, 0f, 0.66f));

		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (2)").gameObject), 1f, 0f, 0.66f));
		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (2 dark)").gameObject), 1f, 0f, 0.66f));

		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (3)").gameObject), 1f, 0f, 0.66f));
		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (4)").gameObject), 1f, 0f, 0.66f));

		StartCoroutine(fadeSingleParticleSystem((gantryGO.transform.Find("Particle System (2 illumination)").gameObject), 1f, 0f, 0.66f));
	}


	/// <summary>
	/// Writes fixed alpha keys into each Stage-1 particle system through
	/// setSingleParticleSystemAlphaColorKeys. GradientAlphaKey takes (alpha, time), with time in
	/// 0..1, so each array gives opacity across a normalized span. The method starts no coroutine
	/// and returns once all writes are done.
	/// </summary>
	public void resetAtlasV551Stage1ParticleFades (GameObject go){

		// rootTransform is _root/1st_stage. The thruster lookups go through its parent, which is
		// _root, to reach _root/Atlas Thruster, while the solid thruster lookup at the end uses
		// rootTransform itself.
		Transform rootTransform = go.transform.Find ("_root").Find ("1st_stage");

		// Orange Outer stays fully opaque from 0 to 0.691, then falls linearly to 0 at 0.9.
		// Example: at 0.7955, halfway between those keys, alpha is 0.5. A Gradient holds the last
		// key's value beyond it, so alpha stays 0 up to 1.
		GradientAlphaKey[] orangeKeys = new GradientAlphaKey[3];
		orangeKeys[0] = new GradientAlphaKey (1, 0f);
		orangeKeys[1] = new GradientAlphaKey (1, 0.691f);
		orangeKeys[2] = new GradientAlphaKey (0, 0.9f);

		// Fire smoke is opaque up to 0.015, since a Gradient holds the first key's value before
		// it, and fades to 0 at 0.6897. It is gone just before the white smoke keys below begin
		// fading at 0.709.
		GradientAlphaKey[] blackKeys = new GradientAlphaKey[2];
		blackKeys[0] = new GradientAlphaKey (1, 0.015f);
		blackKeys[1] = new GradientAlphaKey (0, 0.6897f);

		// White smoke stays opaque up to 0.709, then fades to 0 at 1. At 0.8545, midway, alpha is
		// 0.5.
		GradientAlphaKey[] whiteKeys = new GradientAlphaKey[2];
		whiteKeys[0] = new GradientAlphaKey (1, 0.709f);
		whiteKeys[1] = new GradientAlphaKey (0, 1f);

		// The same three arrays are passed for each of the seven thrusters in turn.
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (1)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (2)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (3)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (4)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (5)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Orange Outer").gameObject, orangeKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Thruster Smoke").Find ("fire smoke").gameObject, blackKeys);
		setSingleParticleSystemAlphaColorKeys (rootTransform.parent.transform.Find ("Atlas Thruster").Find ("Thruster (6)").Find ("Thruster Smoke").Find ("white smoke").gameObject, whiteKeys);

		// The gantry keys hold full alpha to 0.75, then fade to 0 at 1. At 0.875, alpha is 0.5.
		GradientAlphaKey[] whiteKeys_gantry = new GradientAlphaKey[3];
		whiteKeys_gantry[0] = new GradientAlphaKey(1, 0f);
		whiteKeys_gantry[1] = new GradientAlphaKey(1, 0.75f);
		whiteKeys_gantry[2] = new GradientAlphaKey(0, 1f);


		// Gantry Smoke is looked up on go directly, not under _root, matching the object the
		// launch coroutine activates and fades.
		Transform gantrySmokeTransform = go.transform.Find ("Gantry Smoke");

		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (1)").gameObject, whiteKeys_gantry);
		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (1 dark)").gameObject, whiteKeys_gantry);

		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (2)").gameObject, whiteKeys_gantry);
		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (2 dark)").gameObject, whiteKeys_gantry);

		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (3)").gameObject, whiteKeys_gantry);
		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (4)").gameObject, whiteKeys_gantry);

		setSingleParticleSystemAlphaColorKeys (gantrySmokeTransform.transform.Find ("Particle System (2 illumination)").gameObject, whiteKeys_gantry);



		// blackKeys_2 and whiteKeys_2 carry the same values as blackKeys and whiteKeys above, held
		// in separate arrays.
		GradientAlphaKey[] blackKeys_2 = new GradientAlphaKey[2];
		blackKeys_2[0] = new GradientAlphaKey (1, 0.015f);
		blackKeys_2[1] = new GradientAlphaKey (0, 0.6897f);

		GradientAlphaKey[] whiteKeys_2 = new GradientAlphaKey[2];
		whiteKeys_2[0] = new GradientAlphaKey (1, 0.709f);
		whiteKeys_2[1] = new GradientAlphaKey (0, 1f);

		// Tunnel Smoke is also found on go directly. Its "white smoke" and "black smoke" children,
		// and solid_01's thruster under 1st_stage, take this second pair of arrays.
		Transform tunnelSmokeTransform = go.transform.Find ("Tunnel Smoke").transform;
		setSingleParticleSystemAlphaColorKeys (rootTransform.transform.Find ("solid_01").Find ("solid_01 Thruster").gameObject, blackKeys_2);
		setSingleParticleSystemAlphaColorKeys (tunnelSmokeTransform.transform.Find ("white smoke").gameObject, blackKeys_2);
		setSingleParticleSystemAlphaColorKeys (tunnelSmokeTransform.transform.Find ("black smoke").gameObject, whiteKeys_2);


	}
}
