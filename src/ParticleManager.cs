/*
 * Pools particle effects. PlayParticle reuses a stopped system from the stack, or creates one from
 * the prefab when the stack is empty. Every played system is stopped and pushed back after four
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ParticleManager : MonoBehaviour {

    private Stack<ParticleSystem> particles;
    public GameObject particlePrefab;

    public static ParticleManager instance;

    // Use this for initialization
    void Start () {
        // Sets the static instance that callers use, so calls made before Start runs find no
        // instance.
        instance = this;
        // 500 is only the starting capacity, and the stack grows beyond it as needed.
        particles = new Stack<ParticleSystem>(500);
    }
	
	public void PlayParticle(Vector3 pos)
    {
        if (particles.Count == 0)
        {
            GameObject go = Instantiate(particlePrefab, pos, Quaternion.identity);
            StartCoroutine(AddAfterDie(go.GetComponent<ParticleSystem>()));
        }
        else
        {
            ParticleSystem particle = particles.Pop();
            particle.transform.position = pos;
            particle.Play();
            StartCoroutine(AddAfterDie(particle));
        }
    }

    IEnumerator AddAfterDie(ParticleSystem particle)
    {
        // Systems are recycled four seconds after playing, whatever their own duration.
        yield return new WaitForSeconds(4f);
        particle.Stop();
        particles.Push(particle);
    }
}
