/*
 * Runs a level countdown drawn as a shrinking GUI bar and signals game over when the set duration
 * passes. Elapsed time is computed as time since level load minus start minus paused_seconds, so
 * Pause/Resume, Increment and Decrement shift those values instead of keeping a counter.
 * SetTimeDuration sets the duration and shrink rate, StartTime begins shrinking the bar, and OnGUI
 * polls Toggle every frame.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    bool isStarted;
    private double start = -1;
    private double startTime = -1;
    private double seconds = -1;
    private double start_paused_seconds = -1;
    private  double paused_seconds = -1;

    public bool isPaused;
    float timeDelay;


    /// <summary>
    /// Bar pixels removed per elapsed second: texture width over duration. For example, width 200
    /// over 50 s gives 4, so after 10 s the unscaled width is 200 - 40 = 160.
    /// </summary>
    float widthPerSecond;

    public Texture2D texture_gameplay_timebar_clock;
    public Texture2D texture_gameplay_timebar;
    public Texture2D texture_gameplay_timerbar_back;

    Rect timebar_rect;


	void Awake()
    {
        
        texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
        texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
        texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));
        timebar_rect = new Rect(Utils.getX(520), Utils.getY(24), Utils.getX(texture_gameplay_timebar.width), Utils.getY(texture_gameplay_timebar.height));
            

		
	}

    public void ResetTime()
    {
        timebar_rect.width = Utils.getX(this.texture_gameplay_timebar.width);
        this.start = 1;
    }

	void OnGUI () 
	{
		GUI.depth = 2;
		DrawBackground(573,17, texture_gameplay_timerbar_back,-5,-5);
		DrawTimeBar(520, 24, texture_gameplay_timebar, 0, 0);


        
        DrawBackground(530, 10, texture_gameplay_timebar_clock, -10 , -10);
        // Toggle moves startTime forward when it fires, so the message is sent once per elapsed
        // duration, not every frame.
        if (Toggle() && !GamePlayScript.isGameOver)
		{
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 0);
		}	
	}
	
    private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
	{
		// offsetY is a percentage of the texture height added to the drawn height, so -5 draws the
		// texture at 95% height.
		offsetY = texture_.height * (offsetY / 100);
		GUI.DrawTexture(new Rect(Utils.getX(x) , Utils.getY(y), Utils.getX(texture_.width) , Utils.getY(texture_.height + offsetY)), texture_);
	}

    private void DrawTimeBar(float x, float y, Texture2D texture_, float offsetX, float offsetY)
	{
		offsetX = Utils.getX(texture_.width) * (offsetX / 100);
		offsetY = Utils.getY(texture_.height) * (offsetY / 100);

		if ((!isPaused) && !GamePlayScript.isGameOver && isStarted)
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(widthPerSecond) * (float)(Time.timeSinceLevelLoad - start - paused_seconds);

		GUI.DrawTexture(timebar_rect, texture_);
	}

	public void reset()
	{
        ResetTime();
		isStarted = false;
		isPaused = false;
		
		start_paused_seconds = 0;
		paused_seconds = 0;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
        
	}

	public void StartTime()
	{
        reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}

	public void Pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void Resume()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
		widthPerSecond = texture_gameplay_timebar.width / timeDelay ;
	}
	
	public void Increment(float t)
	{

        start += t;
		if (start > Time.timeSinceLevelLoad)
		{
			// Moving start past the current time would make elapsed time negative, so the timer
			// restarts. reset also clears isStarted, which freezes the bar until StartTime runs
			// again.
			reset();
		}
        
	}
	
	public void Decrement(float t)
	{

		start -= t;
		if (start < 0 )
		{
			reset();
		}
        
	}

	public int GetElapsedTime()
	{
        // While paused, this returns the value cached by the last unpaused call here or in Toggle,
        // so the reading freezes.
        if (!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)(seconds);
		}
		else
		{
			return (int)(seconds);
		}
	}

	public bool Toggle()
	{
        if (!isPaused)
		{
			
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// startTime marks the last trigger. With timeDelay 60, a frame at 60.2 s returns true
			// and the next true comes at 120.2 s or later. isStarted is not checked here.
			if ((seconds - startTime) >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
        
	}
}
