/*
 * After a 2 s delay, raises the object 0.05 units every 0.05 s until it is more than 3 units above
 * its start, which takes about 60 steps.
 */
using UnityEngine;

public class cageOpening : MonoBehaviour
{
    Vector3 _startPos;
    private const float _delay = 2.0f;
    /// <summary>
    /// Used both as the step distance and as the repeat interval, so changing it alters both the
    /// speed and the smoothness of the movement.
    /// </summary>
    private const float _speed = 0.05f;
    
    // Start is called before the first frame update
    void Start()
    {
        _startPos = transform.position;
        InvokeRepeating("OpeningCage", _delay, _speed);
    }

    void OpeningCage()
    {
        transform.position += Vector3.up*_speed;

        if(transform.position.y - _startPos.y > 3)
        {
            CancelInvoke("OpeningCage");
        }
    }
}
