/*
 * Plain frame player for either a SpriteRenderer or a UI Image, advanced by the owner calling
 * Animate repeatedly. Each call steps one frame once more than 1/fps seconds have passed since the
 * last step, wrapping at either end. It halts when the index reaches pauseFrameNo. StopOnFrame and
 * reverseAnimation set that stop point, and ContinueAnimation restarts a halted animation without
 * resetting the frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpriteAnimation {

	UnityEngine.UI.Image uiImage;
	SpriteRenderer sr;
	int currentFrame;
	int totalFrames;
	int fps;
	Sprite [] frames;
	float divisor;
	float time;
	float timeSnap;

	bool haltedAnimation;
	bool reverseFlow;

	/// <summary>
	/// -1 means no pause frame going forwards, since currentFrame never goes below zero there;
	/// going backwards -1 is the step past frame zero.
	/// </summary>
	int pauseFrameNo = -1;

	public SpriteAnimation(SpriteRenderer sr, int framesPerSecond, Sprite [] frames)
	{
		SetFPS (framesPerSecond);
		this.frames = frames;
		this.sr = sr;
		currentFrame = 0;
		totalFrames = frames.Length;


		time = Time.time;
		timeSnap = Time.time;

	}

    public SpriteAnimation(UnityEngine.UI.Image i, int framesPerSecond, Sprite[] frames)
    {
		SetFPS(framesPerSecond);
        this.frames = frames;
		uiImage = i;
		currentFrame = 0;
        totalFrames = frames.Length;


        time = Time.time;
        timeSnap = Time.time;
    }

	public int GetFrameNo()
	{
		return currentFrame;
	}

	public bool isAnimationStopped()
	{
		return haltedAnimation;
	}

	public void reverseAnimation(bool stopAtFrameZero)
	{
		reverseFlow = true;
		currentFrame = frames.Length -1 ;
		// As in StopOnFrame, the pause is one step past the last frame shown; without a stop it is
		// a frame the backward flow never reaches.
		if(stopAtFrameZero)
		{
			pauseFrameNo = -1;
		}
		else if (!stopAtFrameZero)
		{
			pauseFrameNo = frames.Length;
		}
	}

	public void StopOnFrame(int frameNo)
	{
		reverseFlow = false;
		// The stop is one past the target because Animate shows frames[currentFrame] before
		// stepping. For example, StopOnFrame(2) shows 0, 1, 2, then halts with currentFrame at 3.
		pauseFrameNo = frameNo + 1;
		currentFrame = 0;
		if (sr != null)
		{
			// The renderer is used when given. The Image is used only when the renderer is null.
			sr.sprite = frames [currentFrame];
		}
        else if (sr == null)
        {
			uiImage.sprite = frames[currentFrame];
        }
		// Resetting timeSnap makes the next step wait a full frame interval after frame 0 is
		// shown.
		timeSnap = Time.time;

	}

	public void ContinueAnimation()
	{
		timeSnap = Time.time;

        haltedAnimation = false;
	}

	void SetFPS(int fps)
	{
		// An fps of 0 makes divisor infinite, so Animate never advances.
		divisor = 1f /fps;
	}


	public void Animate () {

		// time is the time since the last step, not since the animation started.
		time = Time.time - timeSnap;

		if (haltedAnimation == false)
		{
			if (time > divisor)
			{

				if (sr != null)
				{
					sr.sprite = frames [currentFrame];
				}
                else if (sr == null)
                {
					uiImage.sprite = frames[currentFrame];
                }
				
				if (reverseFlow == false) {

					currentFrame++;
				} 
				else if (reverseFlow == true)
				{
					currentFrame--;
				}


				// After halting, currentFrame holds the next index and the wrap checks below still
				// run. A forward stop past the last frame leaves it at 0, and a reverse stop at -1
				// leaves it at the last index.
				if (currentFrame == pauseFrameNo) {
					reverseFlow = false;
					pauseFrameNo = -1;
					haltedAnimation = true;
				}

				// Forward wrapping applies only when not reversing. Reversing wraps from -1 to the
				// last frame instead.
				if (currentFrame == totalFrames && reverseFlow == false) {
					currentFrame = 0;
				} else if(currentFrame == -1) {
					currentFrame = frames.Length -1;
				}


				timeSnap = Time.time;
			}
		}

	}



}
