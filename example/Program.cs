// Plays the host's part: builds a small scene from the project's components and runs a second of frames.
using System;
using UnityEngine;

var ball = new GameObject("Cannonball", typeof(Rigidbody));
var cannon = new GameObject("Cannon", typeof(Cannon), typeof(SimpleRotateUtility)).GetComponent<Cannon>();
cannon.projectile = ball;
cannon.GetComponent<SimpleRotateUtility>().speed = new Vector3(0, 90, 0);

var music = new GameObject("Music", typeof(MusicSource), typeof(UnitySaveORR));
MusicSource.volume = 0.5f;

for (int frame = 1; frame <= 10; frame++)
{
    Engine.Step(0.1f);
    cannon.Fire();
    Console.WriteLine($"t={Time.time:0.0}s: cannon faces {cannon.transform.forward}, ammo left {cannon.ammoCount}");
}
Console.WriteLine($"first ball flies at {GameObject.Find("Cannonball(Clone)").rigidbody.velocity}");
Console.WriteLine($"music volume {music.audio.volume}, playing {music.audio.isPlaying}, " +
    $"saved as \"music volume\": {PlayerPrefs.GetFloat("music volume", -1)}");
