/*
 * Stage-four rocket animation steps and a payload slide, written as coroutines inside the
 * S3D_buildlist partial class and driven by the shared ReverseCustomAnim flag.
 * ATLASV551_Stage4_FadeOut fades the first stage's two materials in or out. At the end it updates
 * the rocket_anim availability flags, the ignore-children list, the thruster particle settings and
 * Globals.Instance.currRocketStage. Depending on resetRocketAnim, the reverse path can chain into
 * ATLASV551_Stage3_FadeOut. PPOD_move slides the payload object between 0 and ±0.95, depending on
 * PPODflipped, and re-enables the animation buttons once it arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public partial class S3D_buildlist : MonoBehaviour
{
	/// <summary>
	/// The four UI screens this class can be in, from the home screen down to a single scene.
	/// </summary>
	enum GuiState
	{
		Home,
		Category,
		Spacecraft,
		Scene
	};

	/// <summary>
	/// Forward, the first stage's alpha fades from 1 toward 0; reverse, it rises from 0 to 1. Alpha
	/// moves by Time.deltaTime / duration each frame, so the fade takes about duration seconds
	/// regardless of frame rate.
	/// </summary>
	public IEnumerator ATLASV551_Stage4_FadeOut(GameObject go, float duration)
	{
		Debug.Log("~~~~~~~~~~~~~~~ ATLASV551_Stage4_FadeOut  -- ReverseCustomAnim: " + ReverseCustomAnim);

		GameObject stage_3 = go.transform.FindChild("1st_stage").gameObject;
		Material stage_3A_mat = stage_3.GetComponent<MeshRenderer>().materials[0];
		Material stage_3B_mat = stage_3.GetComponent<MeshRenderer>().materials[1];

		float matInt;
		// Reverse starts from invisible, so the stage is reactivated and removed from the ignore
		// list before its alpha rises from 0.
		if (ReverseCustomAnim) 
		{
			stage_3.SetActive (true);
			removeAllfromIgnoreChildrenList (stage_3.name);

			matInt = 0;
		} 
		else 
		{
			matInt = 1;
		}
		Color fadeOutColor;

		if (ReverseCustomAnim) 
		{
			Debug.Log("~~~~~~~~~~~~~~~ ATLASV551_Stage4_FadeOut  NNNNN -- ReverseCustomAnim: " + !ReverseCustomAnim);
			while (matInt < 1) 
			{
				matInt += Time.deltaTime / duration;
				fadeOutColor = new Color (1, 1, 1, matInt);
				stage_3A_mat.color = fadeOutColor;
				stage_3B_mat.color = 	fadeOutColor;

				yield return null;
			}
			// After the loop matInt is always at least 1, so the branch depends only on
			// rocket_anim4_out and resetRocketAnim. If rocket_anim4_out is false, neither branch
			// runs.
			if(matInt >= 1 && rocket_anim4_out && resetRocketAnim)
			{
				Debug.Log("~~~~~  AAA");
				matInt = 1;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage_3A_mat.color = fadeOutColor;
				stage_3B_mat.color = fadeOutColor;

				ReverseCustomAnim = true;	
				rocket_anim4_out = false;		
				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;
				clipIsPlaying = false;
				// Negative speed plays the stage_2 clip backwards at three times normal speed.
				animat ["stage_2"].speed = -3;
				animat.Play("stage_2");

				// Alpha is 1 at the start of each particle's lifetime and 0 at 96.5% of it. These
				// keys are written back because earlier fades leave them changed.
				GradientAlphaKey[] gradientAlpha = new GradientAlphaKey[2];
				gradientAlpha[0] = new GradientAlphaKey(1f, 0f);
				gradientAlpha[1] = new GradientAlphaKey(0f, 0.965f);

				GameObject stage01Liquid = go.transform.FindChild("1st_stage").gameObject;

				//Reverting AlphaKeys always needed as these are not being restored to their default values.

				setSingleParticleSystemAlphaColorKeys(stage01Liquid.transform.Find("Liquid Thrusters").Find("liquid_01 Thruster").gameObject, gradientAlpha);
				setSingleParticleSystemAlphaColorKeys(stage01Liquid.transform.Find("Liquid Thrusters").Find("liquid_02 Thruster").gameObject, gradientAlpha);

				stage01Liquid.transform.Find("Liquid Thrusters").Find("liquid_01 Thruster").gameObject.SetActive(false);
				stage01Liquid.transform.Find("Liquid Thrusters").Find("liquid_02 Thruster").gameObject.SetActive(false);

				addOncetoIgnoreChildrenList("liquid_01 Thruster");
				addOncetoIgnoreChildrenList("liquid_02 Thruster");

				disableAnimationButtons (animPanelBtnList);
				// Chains the next reverse step, the stage-three fade, with one third of the
				// stage_3 clip length as its duration.
				StartCoroutine(ATLASV551_Stage3_FadeOut(ATLASV551_Root, animat["stage_3"].length/3f));

				Globals.Instance.currRocketStage = 3;

			}
			else if (matInt >= 1 && rocket_anim4_out && !resetRocketAnim)
			{
				Debug.Log("~~~~~  BBB");
				matInt = 1;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage_3A_mat.color = fadeOutColor;
				stage_3B_mat.color = fadeOutColor;

				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;
				rocket_anim4_out = false;
				clipIsPlaying = false;

				// Both this timer and the rotation coroutine get the same rotation time. The 30f
				// and 50f arguments are passed in the opposite order from the forward path.
				float rotationTime = 4.13f;
				StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 50f, 30f, !ReverseCustomAnim));

				// The alpha keys are restored only after the rotation has finished plus a 0.3 s
				// margin.
				yield return new WaitForSeconds(rotationTime + 0.3f);

				GameObject stage_1 = go.transform.FindChild("1st_stage").gameObject;

				GradientAlphaKey[] stGrAlpha = new GradientAlphaKey[2];
				stGrAlpha[0] = new GradientAlphaKey(1f, 0f);
				stGrAlpha[1] = new GradientAlphaKey(0f, 0.965f);

				setSingleParticleSystemAlphaColorKeys(	stage_1.transform.Find("Liquid Thrusters").Find("liquid_01 Thruster").gameObject, stGrAlpha);
				setSingleParticleSystemAlphaColorKeys(	stage_1.transform.Find("Liquid Thrusters").Find("liquid_02 Thruster").gameObject, stGrAlpha);
				Globals.Instance.currRocketStage = 3;
				// Clearing the flag here leaves the next run of this coroutine on the forward
				// path.
				ReverseCustomAnim = false;
			}		

		} 
		else
		{
			// Thruster particles fade over three quarters of the stage fade, so they are gone
			// before the stage is.
			StartCoroutine (fadeParticleSystemChildren (go.transform.Find("1st_stage").Find("Liquid Thrusters").gameObject, 1, 0f, 0.75f * duration));

			while (matInt > 0.01f) 
			{
				// The 1.05 factor makes the fade slightly faster. With duration 2 and deltaTime
				// 0.02, each frame subtracts 0.0105, so about 95 frames pass before alpha drops to
				// 0.01 or below.
				matInt -= Time.deltaTime / duration * 1.05f;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage_3A_mat.color = fadeOutColor;
				stage_3B_mat.color = 	fadeOutColor;
				yield return null;
			}

			// Once faded, the Centaur thruster is switched on and the spent stage is hidden and
			// added to the ignore list. Setting rocket_anim4_out to true is what lets the next
			// reverse run take one of the two branches above.
			if (matInt <= 0.01f) 
			{
				go.transform.Find("2nd_stage_centaur").Find("Centaur Thruster").gameObject.SetActive(true);
				removeAllfromIgnoreChildrenList("Centaur Thruster");

				float rotationTime = 4.13f;
				StartCoroutine (rocketAnimButtonResetTimer (rotationTime, !ReverseCustomAnim));
				StartCoroutine (rotateRocketModelAboutLocalY (go.transform.parent.gameObject, rotationTime, 30f, 50f, !ReverseCustomAnim));

				matInt = 0;
				fadeOutColor = new Color (0.8f, 0.8f, 0.8f, matInt);
				stage_3A_mat.color = fadeOutColor;
				stage_3B_mat.color = 	fadeOutColor;
				stage_3.SetActive (false);
				addOncetoIgnoreChildrenList (stage_3.name);

				rocket_anim1_available = false;
				rocket_anim2_available = false;
				rocket_anim3_available = true;
				rocket_anim4_available = true;
				rocket_anim4_out = true;
				Globals.Instance.currRocketStage = 3;	
			}

		}
	}

	/// <summary>
	/// The slide uses local z in manual mode and local x at height 0.8 otherwise. It moves at
	/// 1/duration units per second, so 0.95 units take 0.95 × duration seconds.
	/// </summary>
	public IEnumerator PPOD_move(GameObject go, float duration)
	{
		GameObject ppod = go;
		float posFloat;

		if (ReverseCustomAnim) 
		{
			if (PPODflipped) 
			{
				posFloat = 0.95f;
			} 
			else
			{
				posFloat = -0.95f;
			}
		} 
		else 
		{
			posFloat = 0;
		}
		Vector3 ppos;

		if (ReverseCustomAnim) 
		{
			if (PPODflipped) 
			{
				// The loop condition uses exact comparison, so it ends only because the block
				// below snaps posFloat to exactly the target value.
				while (posFloat != 0f) 
				{
					posFloat -= Time.deltaTime / duration;
					if (Globals.Instance.isManualMode) 
					{
						ppos = new Vector3 (0, 0, posFloat);
						ppod.transform.localPosition = ppos;
					} 
					else
					{
						ppos = new Vector3 (posFloat, 0.8f, 0);
						ppod.transform.localPosition = ppos;
					}
					if (posFloat <= 0.01f) 
					{
						Debug.Log ("PPOD_move 0000.  --enableRocketAnimButtons: " + !ReverseCustomAnim);
						//Allow animation buttons after animation is done.;
						enableRocketAnimButtons (!ReverseCustomAnim, animPanelBtnList);

						posFloat = 0f;

						if (Globals.Instance.isManualMode) 
						{
							ppos = new Vector3 (0, 0, posFloat);
						} 
						else
						{
							ppos = new Vector3 (posFloat, 0.8f, 0);
						}
						ppod.transform.localPosition = ppos;
					}

					yield return null;
				}
			} 
			else
			{
				while (posFloat != 0f) 
				{
					posFloat += Time.deltaTime / duration;
					if (Globals.Instance.isManualMode) 
					{
						ppos = new Vector3 (0, 0, posFloat);
						ppod.transform.localPosition = ppos;
					} 
					else
					{
						ppos = new Vector3 (posFloat, 0.8f, 0);
						ppod.transform.localPosition = ppos;
					}
					// Starting from -0.95 and rising, this snap to 0 happens on the first frame
					// posFloat reaches 0.01. That also ends the loop.
					if (posFloat >= 0.01f) 
					{
						Debug.Log ("PPOD_move 1111.  --enableRocketAnimButtons: " + !ReverseCustomAnim);
						//Allow animation buttons after animation is done.;
						enableRocketAnimButtons (!ReverseCustomAnim, animPanelBtnList);

						posFloat = 0f;

						if (Globals.Instance.isManualMode) 
						{
							ppos = new Vector3 (0, 0, posFloat);
						} 
						else
						{
							ppos = new Vector3 (posFloat, 0.8f, 0);
						}
						ppod.transform.localPosition = ppos;
					}

					yield return null;
				}
			}
		} 
		else 
		{
			// Forward direction: PPODflipped picks the sign of the end position, +0.95 or -0.95.
			if (PPODflipped) 
			{
				while (posFloat != 0.95f) 
				{
					posFloat += Time.deltaTime / duration;
					if (Globals.Instance.isManualMode) 
					{
						ppos = new Vector3 (0, 0, posFloat);
						ppod.transform.localPosition = ppos;
					} 
					else
					{
						ppos = new Vector3 (posFloat, 0.8f, 0);
						ppod.transform.localPosition = ppos;
					}
					if (posFloat >= 0.95f) 
					{
						Debug.Log ("PPOD_move 2222.  --enableRocketAnimButtons: " + !ReverseCustomAnim);
						//Allow animation buttons after animation is done.;
						enableRocketAnimButtons (!ReverseCustomAnim, animPanelBtnList);

						posFloat = 0.95f;

						if (Globals.Instance.isManualMode) 
						{
							ppos = new Vector3 (0, 0, posFloat);
						} 
						else
						{
							ppos = new Vector3 (posFloat, 0.8f, 0);
						}
						ppod.transform.localPosition = ppos;
					}

					yield return null;
				}
			} 
			else
			{
				while (posFloat != -0.95f) 
				{
					posFloat -= Time.deltaTime / duration;
					if (Globals.Instance.isManualMode) 
					{
						ppos = new Vector3 (0, 0, posFloat);
						ppod.transform.localPosition = ppos;
					} 
					else
					{
						ppos = new Vector3 (posFloat, 0.8f, 0);
						ppod.transform.localPosition = ppos;
					}
					if (posFloat <= -0.95f) 
					{
						Debug.Log ("PPOD_move 3333.  --enableRocketAnimButtons: " + !ReverseCustomAnim);
						//Allow animation buttons after animation is done.;
						enableRocketAnimButtons (!ReverseCustomAnim, animPanelBtnList);

						posFloat = -0.95f;

						if (Globals.Instance.isManualMode) 
						{
							ppos = new Vector3 (0, 0, posFloat);
						} 
						else
						{
							ppos = new Vector3 (posFloat, 0.8f, 0);
						}
						ppod.transform.localPosition = ppos;
					}

					yield return null;
				}
			}
		}
	}
}
