/*
 * Smooth random signal in about -1..1: Update moves a random Perlin sample point diagonally by
 * speed per second.
 */
using UnityEngine;

class Noise
{
  Vector2 seed;
  float speed;

  public Noise(float speed){
    seed = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
    this.speed = speed;
  }

  public float Update(){
    seed+=Vector2.one*speed*Time.deltaTime;
    return Mathf.PerlinNoise(seed.x, seed.y)*2-1;
  }
}
