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

	private float convert(float value, float oldMin, float oldMax, float newMin, float newMax)
	{
		return (value - oldMin) * (newMax - newMin) / (oldMax - oldMin) + newMin;
	}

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
		float num = this.convert(this.m.GetFloat("_VerticalTotalPosition"), 0f, 1.1f, 0f, 1f) * this.speed;
		if (this.tParam != num)
		{
			this.tParam = num;
			Vector3 localPosition = this.routes[this.routeToGo].GetChild(0).localPosition;
			Vector3 localPosition2 = this.routes[this.routeToGo].GetChild(1).localPosition;
			Vector3 localPosition3 = this.routes[this.routeToGo].GetChild(2).localPosition;
			Vector3 localPosition4 = this.routes[this.routeToGo].GetChild(3).localPosition;
			this.objectPosition = Mathf.Pow(1f - this.tParam, 3f) * localPosition + 3f * Mathf.Pow(1f - this.tParam, 2f) * this.tParam * localPosition2 + 3f * (1f - this.tParam) * Mathf.Pow(this.tParam, 2f) * localPosition3 + Mathf.Pow(this.tParam, 3f) * localPosition4;
			base.transform.position = this.objectPosition;
			if (num > 0.8f)
			{
				this.oppositeValue = 0.8f - this.CalculateChange(this.lastValue, num);
				base.transform.localScale = new Vector2(this.startScale.x * (this.oppositeValue * 1.1f), this.startScale.y * (this.oppositeValue * 1.1f));
			}
			else
			{
				base.transform.localScale = new Vector2(this.startScale.x * (num * 1.1f), this.startScale.y * (num * 1.1f));
			}
			if (this.meshOrSprite)
			{
				if (this.hasSpriteRender)
				{
					SpriteRenderer spriteRenderer = base.GetComponent<SpriteRenderer>();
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
		this.lastValue = num;
	}

	[SerializeField]
	private Transform[] routes;

	private int routeToGo;

	private float tParam;

	public float speed;

	private Vector3 objectPosition;

	private Vector2 startScale;

	public Material m;

	private bool hasSpriteRender = true;

	private bool meshOrSprite;

	private float lastValue;

	private float oppositeValue;
}
