/*
 * Plays sounds when this object's rigidbody hits kickers, borders, the back wall or the floor, and
 * when it enters a goal trigger. Each physics step records this body's and all four sticks'
 * velocities so collision handlers can work from the values of the last fixed step. Volume comes
 * from a relevant speed, rounded and clamped, then divided by 100. Each sound uses its own channel
 * index, and a channel stays silent until more than PLAY_INTERVAL ticks have passed since its last
 * sound.
 */
using System;
using UnityEngine;

/* This script handles game sound. */


public class SoundSystem : MonoBehaviour
{

    public AudioSource ballToBack;
    public AudioSource ballToFloor;
    public AudioSource ballToSideTable;
    public AudioSource goal;
    public AudioSource hardShot;
    public AudioSource pass;
    public AudioSource passShootStop;

    public Rigidbody playerStickLeft;
    public Rigidbody playerStickRight;
    public Rigidbody computerStickLeft;
    public Rigidbody computerStickRight;

    Vector3 recentBallVelocity;
    Vector3 recentBallAngularVelocity;
    Vector3 recentPlayerStickLeftVelocity;
    Vector3 recentPlayerStickLeftAngularVelocity;
    Vector3 recentPlayerStickRightVelocity;
    Vector3 recentPlayerStickRightAngularVelocity;
    Vector3 recentComputerStickLeftVelocity;
    Vector3 recentComputerStickLeftAngularVelocity;
    Vector3 recentComputerStickRightVelocity;
    Vector3 recentComputerStickRightAngularVelocity;

    static readonly int NUM_CHANNELS = 8;
    /// <summary>
    /// Holds DateTime ticks of the last play per channel; all start at construction time, so
    /// nothing plays in the first tenth of a second.
    /// </summary>
    readonly long[] lastTimePlayed = new long[NUM_CHANNELS];

    static readonly int PLAY_INTERVAL = 1000000; // a tenth of a second

    public SoundSystem()
    {
        long now = DateTime.Now.Ticks;
        for (int idx = 0; idx < NUM_CHANNELS; idx++)
        {
            lastTimePlayed[idx] = now;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Called at the fixed physics rate
    void FixedUpdate()
    {
        recentBallVelocity = rigidbody.velocity;
        recentBallAngularVelocity = rigidbody.angularVelocity;
        recentPlayerStickLeftVelocity = playerStickLeft.velocity;
        recentPlayerStickLeftAngularVelocity = playerStickLeft.angularVelocity;
        recentPlayerStickRightVelocity = playerStickRight.velocity;
        recentPlayerStickRightAngularVelocity = playerStickRight.angularVelocity;
        recentComputerStickLeftVelocity = computerStickLeft.velocity;
        recentComputerStickLeftAngularVelocity = computerStickLeft.angularVelocity;
        recentComputerStickRightVelocity = computerStickRight.velocity;
        recentComputerStickRightAngularVelocity = computerStickRight.angularVelocity;
    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {

        // Only the first kicker contact in a collision makes a sound; border, wall and floor
        // contacts are checked for every contact.
        bool bHandled = false;

        // Loop through all contacts
        foreach (ContactPoint contact in collision.contacts)
        {

            String collisionTag = contact.otherCollider.tag;

            if (collisionTag == "Untagged")
            {
                continue; // prevents excessive collision recording
            }

            // Ball hits hitter
            if (collisionTag.StartsWith("kicker") && !bHandled)
            { //ball hits a kicker

                Vector3 normal = contact.normal;
                // A normal with small x and y parts is treated as the kicker's face, anything else
                // as its side.
                if (Math.Abs(normal.x) < 0.5 && Math.Abs(normal.y) < 0.5)
                { //assume contact is with face
                    Vector3 stickVelocity = getRecentStickVelocity(collision, false);
                    float dZStickVelocity = stickVelocity.z;
                    float dZBallVelocity = recentBallVelocity.z;
                    double differenceZStick = Math.Abs(dZStickVelocity - dZBallVelocity);
                    if (differenceZStick > 5)
                    {
                        // Volume follows the z-speed difference minus 20, kept between 0.05 and
                        // 0.70, e.g. a difference of 50 gives 0.30 and of 6 gives 0.05.
                        float volumeByDifference = (float)((Math.Max(5, Math.Min((int)Math.Round(differenceZStick - 20), 70))) / 100.0);
                        play(pass, 1, volumeByDifference);
                    }
                }
                else
                {
                    //assume contact is with the side

                    const double ballToStickVelRatio = -5.4; //found this by experiment, ratio of ball to stick vel
                    // Estimates the ball's speed from the stick's angular velocity, e.g. angular z
                    // −30 gives 162.
                    double recentBallZVel = ballToStickVelRatio * getRecentStickVelocity(collision, true).z;
                    double recentBallXVel = recentBallVelocity.x;
                    double xVelDiff = Math.Abs(recentBallZVel - recentBallXVel);
                    // the ball bounced off a side of the hitter
                    if (xVelDiff > 5)
                    {
                        // Hard-shot volume runs from 0.8 to 2.0, e.g. a difference of 152 gives
                        // 1.52; softer hits use 0.05 to 0.60.
                        if (xVelDiff > 100 && Math.Abs(recentBallZVel) > 100)
                        {
                            // shooting hard
                            float volume = (float) ((Math.Max(80, Math.Min((int) Math.Round(xVelDiff), 200))) / 100.0);
                            play(hardShot, 3, volume);
                        }
                        else
                        {
                            float volume = (float) ((Math.Max(5, Math.Min((int) Math.Round(xVelDiff), 60))) / 100.0);
                            play(passShootStop, 2, volume);
                        }
                    }
                }

                bHandled = true;

            }

            // Ball hits border
            if (collisionTag == "mantinel")
            {
                // Ball hits border
                double ballVelAbsValue = Math.Abs(recentBallVelocity.z);
                // Uses z speed, so the volume is 0 to 1.0.
                float ballVelConstrained = (float) (Math.Min((int) Math.Round(ballVelAbsValue), 100) / 100.0);

                play(ballToSideTable, 4, ballVelConstrained);
            }

            // Ball hits back wall
            if (collisionTag == "brana")
            {

                double ballVelAbsValue = Math.Abs(recentBallVelocity.x);
                // Uses x speed toward the wall, giving 0 to 2.0.
                float ballVelConstrained = (float) (Math.Min((int) Math.Round(ballVelAbsValue), 200) / 100.0);

                play(ballToBack, 5, ballVelConstrained);

            }

            // Ball hits floor
            if (collisionTag == "floor")
            {

                double ballVelAbsValue = Math.Abs(recentBallVelocity.z);
                // Floor contacts below a z speed of 10 stay silent.
                if (ballVelAbsValue > 10)
                {
                    float ballVelConstrained = (float) (Math.Min((int) Math.Round(ballVelAbsValue), 200) / 100.0);

                    play(ballToFloor, 6, ballVelConstrained);
                }

            }
        }
    }

    void OnTriggerEnter(Collider otherCollider)
    {

        string tag = otherCollider.tag;

        if (tag == "goal")
        {

            double goalSpeedAbs = Math.Abs(recentBallVelocity.x);
            // Goal volume is 0.4 to 2.0, so even a slow goal is heard.
            float goalSpeed = ((float) (Math.Max(40, Math.Min((int) Math.Round(goalSpeedAbs), 200))) / 100.0f);

            play(goal, 7, goalSpeed);

        }

    }

    /// <summary>
    /// Sets the volume and restarts the source, then stamps the channel; a request while the
    /// channel is busy is dropped, not queued.
    /// </summary>
    private void play(AudioSource sound, int numChannel, float volume)
    {
        if (isReady(numChannel))
        {
            sound.volume = volume;
            sound.Play();
            lastTimePlayed[numChannel] = DateTime.Now.Ticks;
        }
    }

    private bool isReady(int numChannel)
    {
        long currentTime = DateTime.Now.Ticks;
        if (((lastTimePlayed[numChannel] + (PLAY_INTERVAL))) < currentTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the recorded velocity of the stick that was hit; any other rigidbody falls through to
    /// the player's right stick.
    /// </summary>
    private Vector3 getRecentStickVelocity(Collision collision, bool angular)
    {
        if (collision.rigidbody == computerStickLeft)
        {
            return angular ? recentComputerStickLeftAngularVelocity : recentComputerStickLeftVelocity;
        }
        if (collision.rigidbody == computerStickRight)
        {
            return angular ? recentComputerStickRightAngularVelocity : recentComputerStickRightVelocity;
        }
        if (collision.rigidbody == playerStickLeft)
        {
            return angular ? recentPlayerStickLeftAngularVelocity : recentPlayerStickLeftVelocity;
        }
        return angular ? recentPlayerStickRightAngularVelocity : recentPlayerStickRightVelocity;
    }
}
