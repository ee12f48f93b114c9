// Small working replacement for iTween: MoveTo moves the target in a straight line over the time, ShakePosition
// shakes it by up to the amount each frame and puts it back at the end.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	Vector3 amount;
	float duration;
	float elapsed;
	bool shake;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.amount = amount;
		tween.duration = time;
		tween.shake = true;
	}

	void Update()
	{
		elapsed += Host.deltaTime;
		if (elapsed >= duration - 1e-4f)
		{
			transform.position = shake ? from : to;
			Destroy(this);
		}
		else if (shake)
		{
			transform.position = from + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
		}
		else
		{
			transform.position = from + (to - from) * (elapsed / duration);
		}
	}
}
