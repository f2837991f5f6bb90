/*
 * Moves and scales an object along a cubic Bezier curve, driven by a float read from a material on
 * each physics step. Start records the base scale and which renderer kind is present. FixedUpdate
 * maps the shader value to a curve parameter, places the object using a route's four child control
 * points, scales it and toggles its renderer. Only the first route is used, since routeToGo stays
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BezierFollow : MonoBehaviour
{
	private void Start()
	{
		this.startScale = base.transform.localScale;
		this.routeToGo = 0;
		this.tParam = 0f;
		if (base.GetComponent<MeshRenderer>() == null)
		{
			this.meshOrSprite = true;
			if (base.GetComponent<SpriteRenderer>() == null)
			{
				this.hasSpriteRender = false;
			}
		}
		else
		{
			this.meshOrSprite = false;
		}
	}

	/// <summary>
	/// Linear remap between ranges; for example, 0.55 in 0..1.1 maps to 0.5 in 0..1.
	/// </summary>
	private float convert(float value, float oldMin, float oldMax, float newMin, float newMax)
	{
		return (value - oldMin) * (newMax - newMin) / (oldMax - oldMin) + newMin;
	}

	/// <summary>
	/// Relative change of current against previous; returns 0 when previous is 0, which avoids
	/// dividing by zero.
	/// </summary>
	private float CalculateChange(float previous, float current)
	{
		if (previous == 0f)
		{
			return 0f;
		}
		return (current - previous) / previous;
	}

	private void FixedUpdate()
	{
		float t = this.convert(this.m.GetFloat("_VerticalTotalPosition"), 0f, 1.1f, 0f, 1f) * this.speed;
		// Position, scale and visibility are recomputed only when the parameter differs from the
		// last applied one.
		if (this.tParam != t)
		{
			this.tParam = t;
			Vector3 p0 = this.routes[this.routeToGo].GetChild(0).localPosition;
			Vector3 p1 = this.routes[this.routeToGo].GetChild(1).localPosition;
			Vector3 p2 = this.routes[this.routeToGo].GetChild(2).localPosition;
			Vector3 p3 = this.routes[this.routeToGo].GetChild(3).localPosition;
			// Cubic Bezier in Bernstein form: tParam 0 yields p0, tParam 1 yields p3, and p1 and
			// p2 shape the path between them.
			this.objectPosition = Mathf.Pow(1f - this.tParam, 3f) * p0 + 3f * Mathf.Pow(1f - this.tParam, 2f) * this.tParam * p1 + 3f * (1f - this.tParam) * Mathf.Pow(this.tParam, 2f) * p2 + Mathf.Pow(this.tParam, 3f) * p3;
			base.transform.position = this.objectPosition;
			if (t > 0.8f)
			{
				// Above 0.8 the scale depends on the relative change since the previous step;
				// lastValue 0.85 and t 0.9 give 0.8 − 0.0588 ≈ 0.741, so the scale becomes 0.815
				// of the start scale.
				this.oppositeValue = 0.8f - this.CalculateChange(this.lastValue, t);
				base.transform.localScale = new Vector2(this.startScale.x * (this.oppositeValue * 1.1f), this.startScale.y * (this.oppositeValue * 1.1f));
			}
			else
			{
				base.transform.localScale = new Vector2(this.startScale.x * (t * 1.1f), this.startScale.y * (t * 1.1f));
			}
			if (this.meshOrSprite)
			{
				if (this.hasSpriteRender)
				{
					SpriteRenderer spriteRenderer = base.GetComponent<SpriteRenderer>();
					// The sprite is shown once both scale axes exceed 0.1 and hidden when either
					// axis drops below 0.1.
					if (!spriteRenderer.enabled && base.transform.localScale.x > 0.1 && base.transform.localScale.y > 0.1)
					{
						spriteRenderer.enabled = true;
					}
					if (base.transform.localScale.x < 0.1 || base.transform.localScale.y < 0.1)
					{
						spriteRenderer.enabled = false;
					}
				}
				else
				{
					Image image = base.GetComponent<Image>();
					if (!image.enabled && base.transform.localScale.x > 0.1 && base.transform.localScale.y > 0.1)
					{
						image.enabled = true;
					}
					if (base.transform.localScale.x < 0.1 || base.transform.localScale.y < 0.1)
					{
						image.enabled = false;
					}
				}
			}
			else
			{
				MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
				// Meshes use a smaller threshold of 0.01.
				if (!meshRenderer.enabled && base.transform.localScale.x > 0.01 && base.transform.localScale.y > 0.01)
				{
					meshRenderer.enabled = true;
				}
				if (base.transform.localScale.x < 0.01 || base.transform.localScale.y < 0.01)
				{
					meshRenderer.enabled = false;
				}
			}
		}
		// Set on every step, even when t is unchanged, so the relative change always compares
		// against the step just before.
		this.lastValue = t;
	}

	[SerializeField]
	private Transform[] routes;

	private int routeToGo;

	private float tParam;

	public float speed;

	private Vector3 objectPosition;

	private Vector2 startScale;

	public Material m;

	/// <summary>
	/// Cleared in Start only when neither a MeshRenderer nor a SpriteRenderer exists, which selects
	/// the Image path.
	/// </summary>
	private bool hasSpriteRender = true;

	private bool meshOrSprite;

	private float lastValue;

	private float oppositeValue;
}
