/*
 * Moves a rigidbody through the waypoint transforms in order at constant speed, turning smoothly
 * toward the current target. Within 1 unit it advances to the next waypoint, and after the last it
 * wraps back to index 0.
 */
using System;
using UnityEngine;

[Serializable]
public class movecubeTest : MonoBehaviour
{
    public Transform[] waypoint;
    
    public float speed;
    
    public int currentWaypoint;
    
    public movecubeTest()
    {
        speed = 5;
    }
    
    public virtual void Update()
    {
        if (currentWaypoint < waypoint.Length)
        {
            Vector3 targetWaypoint = waypoint[currentWaypoint].position;
            Vector3 moveDirection = targetWaypoint - transform.position;
            Vector3 velocity = rigidbody.velocity;
            // On the arrival frame the velocity is left as it was, so the body keeps its speed for
            // that frame.
            if (moveDirection.magnitude < 1)
            {
                currentWaypoint++;
            }
            else
            {
                Quaternion rotation = Quaternion.LookRotation(targetWaypoint - transform.position);
                // The turn fraction is deltaTime times 10, about 0.17 per frame at 60 fps.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);
                velocity = moveDirection.normalized * speed;
            }
            rigidbody.velocity = velocity;
        }
        else
        {
            currentWaypoint = 0;
        }
    }
    
    public virtual void Main()
    {
    }
}
