/*
 * Each late update logs the first particle's energy and prints a message when that energy exceeds
 * the emitter's maximum.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleHit : MonoBehaviour
{
	public virtual void LateUpdate()
	{
		ParticleEmitter particleEmitter = GetComponent<ParticleEmitter>();
		if (particleEmitter.particleCount == 0)
		{
			return;
		}
		MonoBehaviour.print("Particle" + 1 + "energy is" + particleEmitter.particles[0].energy);
		if (particleEmitter.particles[0].energy > particleEmitter.maxEnergy)
		{
			MonoBehaviour.print("Hit Surface.");
		}
	}
}
