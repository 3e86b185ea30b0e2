/*
 * Moves a fired projectile from its spawn point to a target, either along a quadratic Bézier arc
 * or in a straight line, and reacts to 2D trigger contacts with enemies or the ground. Initialize
 * must run first: it records the start point, target and damage, and starts the lifetime
 * coroutine. Update then sets the position from elapsed time each frame until a hit sets stopped.
 * A hit can play effects, parent the projectile to what it struck and start the sprite fade.
 * Separately, the coroutine starts the fade five seconds after Initialize and destroys the object
 * fadeTime seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public void Initialize(Vector3 newTargetDestination, double newDamage)
	{
		this.damage = newDamage;
		this.targetDestination = newTargetDestination;
		if (this.curved)
		{
			// The control point is an absolute world position, not one relative to the start, with
			// x in [-1, 1] and y in [2.5, 3.5].
			this.controlDestination = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(2.5f, 3.5f), 0f);
		}
		else
		{
			base.transform.LookAt(this.targetDestination);
		}
		// The spawn position becomes the fixed start point for both the arc and the straight lerp.
		this.currentDestination = base.transform.position;
		if (this.trails.Length > 0)
		{
			for (int i = 0; i < this.trails.Length; i++)
			{
				this.trails[i].sortingOrder = 2;
				this.trails[i].time = 0.3f;
			}
		}
		base.StartCoroutine(this.DestroyIEnumerator());
	}

	private IEnumerator DestroyIEnumerator()
	{
		// Fading begins after five seconds even if nothing was hit, and destruction follows
		// fadeTime seconds later.
		yield return new WaitForSeconds(5f);
		this.fade = true;
		yield return new WaitForSeconds(this.fadeTime);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private Vector3 GetArc(float modifier)
	{
		// Progress is elapsed time over lifeTime and is not clamped. With lifeTime 1 and 0.5 s
		// elapsed, t is 0.5. Passing 0.1 samples the point 0.1 s ahead.
		return this.CalculateBezierPoint((this.currentDuration + modifier) / this.lifeTime, this.currentDestination, this.targetDestination, this.controlDestination);
	}

	private Vector3 CalculateBezierPoint(float t, Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint)
	{
		// Quadratic Bézier (1-t)²·start + 2(1-t)t·control + t²·end. At t = 0.5 this is 0.25·start
		// + 0.5·control + 0.25·end.
		float oneMinusT = 1f - t;
		float oneMinusTSquared = oneMinusT * oneMinusT;
		Vector3 result = oneMinusTSquared * startPosition;
		result += 2f * oneMinusT * t * controlPoint;
		return result + t * t * endPosition;
	}

	private void Update()
	{
		if (this.fade)
		{
			// Alpha eases from 1 to 0 over fadeTime seconds. SmoothStep clamps, so t can keep
			// growing past 1. The fade still runs after the projectile has stopped.
			this.t += Time.deltaTime / this.fadeTime;
			this.projectile.color = new Color(1f, 1f, 1f, Mathf.SmoothStep(1f, 0f, this.t));
		}
		if (!this.stopped)
		{
			if (this.curved)
			{
				if (this.rotateSpeed > 0f)
				{
					// A positive rotateSpeed spins the sprite clockwise at that many degrees per
					// second instead of facing along the arc.
					base.transform.RotateAround(base.transform.position, Vector3.forward, Time.deltaTime * -this.rotateSpeed);
				}
				else
				{
					// This faces the point 0.1 s ahead on the arc. The Slerp factor of
					// deltaTime·10 smooths the turn.
					Vector3 heading = this.GetArc(0.1f) - base.transform.position;
					float angle = Mathf.Atan2(heading.y, heading.x) * Mathf.Rad2Deg;
					base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 10f);
				}
				base.transform.position = this.GetArc(0f);
			}
			else
			{
				// Lerp clamps at 1, so with speed 2 the target is reached after 0.5 s and the
				// projectile stays there.
				base.transform.position = Vector3.Lerp(this.currentDestination, this.targetDestination, this.currentDuration * this.speed);
				Vector3 offset = base.gameObject.transform.position - this.currentDestination;
				// On the first frame the offset is zero. Skipping that frame keeps Atan2 from
				// snapping the rotation to 0°.
				if (offset != Vector3.zero)
				{
					float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
					base.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
				}
			}
			this.currentDuration += Time.deltaTime;
		}
	}

	public void HitSomething(Transform attachment)
	{
		if (this.collideEmitter != null)
		{
			this.collideEmitter.Play();
		}
		if (this.attachOnCollide)
		{
			this.Attach(attachment);
		}
		if (this.destroyOnCollide)
		{
			this.fade = true;
		}
		if (this.particles != null)
		{
			this.particles.Stop();
		}
		// Setting stopped freezes movement in Update and makes OnTriggerEnter2D ignore any further
		// contacts.
		this.stopped = true;
	}

	public void Attach(Transform attachment)
	{
		base.transform.parent = attachment;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!this.stopped)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Enemy"))
			{
				EnemyEntity enemy = other.gameObject.GetComponent<EnemyEntity>();
				if (enemy != null && !enemy.IsDead())
				{
					// The projectile is attached to the enemy's skeleton head before damage is
					// applied. An enemy that is already dead is passed through.
					this.HitSomething(enemy.GetSkeleton().head.transform);
					enemy.DamageEntity(this.damage, false);
				}
			}
			// This check is independent of the enemy check, but a prior enemy hit has already set
			// stopped, so only effects from that first hit apply.
			if (other.gameObject.layer == LayerMask.NameToLayer("Ground"))
			{
				this.HitSomething(other.transform);
			}
		}
	}

	public float fadeTime = 1f;

	public ParticleSystem collideEmitter;

	public SpriteRenderer projectile;

	public float lifeTime = 1f;

	public bool curved = true;

	public float speed = 2f;

	private Vector3 targetDestination = new Vector3(0f, 0f, 0f);

	private Vector3 currentDestination = new Vector3(0f, 0f, 0f);

	private Vector3 controlDestination = new Vector3(0f, 0f, 0f);

	private float currentDuration;

	private bool fade;

	private bool stopped;

	private float t;

	public bool attachOnCollide;

	public bool destroyOnCollide;

	public float rotateSpeed;

	public TrailRenderer[] trails;

	public ParticleSystem particles;

	private double damage;
}
