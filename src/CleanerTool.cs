/*
 * Runs one timed cleaning mini-game on a sprite. Start swaps the sprite for an editable copy of
 * its texture and keeps the original as a reference. LateUpdate turns mouse presses and drags into
 * strokes that Brush hands to Cleaner, and a repeating CheckTowelDone poll measures how much of
 * the copy is transparent. Update counts the timer down and, once the clean threshold is reached
 * or time runs out, raises the static onTaskComplete event and disables the component. The shovel
 * type skips both loops and is driven only through the public ShovelClean call.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CleanerTool : MonoBehaviour
{
    public delegate void OnStartCleaning();
    /// <summary>
    /// Static events are shared by every CleanerTool instance.
    /// </summary>
    public static event OnStartCleaning onStartCleaning;

    public delegate void OnTaskComplete(bool isComplete);
    public static event OnTaskComplete onTaskComplete;

    public float hardness = 1f;
    public SpriteRenderer fillRenderer;
    public Camera myCam;

    Texture2D fillTexture;
    Texture2D ref_Texture;

    /// <summary>
    /// Texture-space point of the previous hit, so each drag stroke joins it to the new hit without
    /// gaps.
    /// </summary>
    Vector2 preDrag;


    
    public enum ToolType
    { Scraper,Towel,shovel};

   
    public float brushRadious;
    public Vector2 scraperSize;

    public Image progressFill;
    
    
    bool isScrapperDone;
    bool isTowelDone;

    //#Timer Properties
    public float TotalTime = 3; 
    public Image timeFill;
    public Text timerText;
    private float timeRemain = 0;
     
    public float percentageDone = 0;

    //#Get Pixal Position
    public Transform getPixalAt;
    public ToolType type;

    void Start()
    {
        percentageDone = 0f;
        isScrapperDone = false;

        timeRemain = TotalTime;

        ref_Texture = fillRenderer.sprite.texture;

        // Edits go to this fresh copy, so the shared sprite texture stays untouched and can serve
        // as ref_Texture. Reading it with GetPixels32 needs a readable texture.
        Texture2D t = new Texture2D(fillRenderer.sprite.texture.width, fillRenderer.sprite.texture.height);
        t.SetPixels32(fillRenderer.sprite.texture.GetPixels32());
        t.Apply();

        fillRenderer.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.one * 0.5f);

        fillTexture = fillRenderer.sprite.texture;
    }

    

    void Update()
    {
        if (type == ToolType.shovel)
        {
            return;
        }
        /// Update TimeBar
         
        if (timeFill)
        {
            timeFill.fillAmount = timeRemain / TotalTime;
        }

        if( timerText)
        {
            UpdateTimer();
        }


        // The check runs before the countdown, so the frame that takes timeRemain to zero reports
        // failure only on the next frame.
        if (isTowelDone)
        {
            if (onTaskComplete != null)
            {
                onTaskComplete(true);
            }

            // Disabling stops further Update and LateUpdate calls, so the event fires once.
            this.enabled = false;
        }
        else if (!isTowelDone && timeRemain <= 0)
        {
            if (onTaskComplete != null)
            {
                onTaskComplete(false);
            }
            
            this.enabled = false;
        }

        if (timeRemain > 0)
        {
            timeRemain -= Time.deltaTime;
        }
    }

    void UpdateTimer()
    {
        // Example: 125.7 seconds gives 2 minutes and 5 seconds, padded to 02:05.
        int minutes = (int)(timeRemain / 60);
        int seconds = (int)(timeRemain % 60);

        string minuteText = minutes + "";
        string sec = seconds + "";

        if (minuteText.Length <= 1)
        {
            minuteText = "0" + minutes;
        }
        if (sec.Length <= 1)
        {
            sec = "0" + seconds;
        }

        timerText.text = minuteText + ":" + sec;

    }


    void LateUpdate()
    {
        if(type == ToolType.shovel)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Color color;
            Vector2 position = Input.mousePosition;

            if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out position))
            {
                preDrag = position;

                if (onStartCleaning != null)
                {
                    onStartCleaning();
                }
            }

            if (type != ToolType.shovel)
            {
                // Starts a poll that reruns every 0.25 seconds until the clean threshold is met;
                // each press starts another chain.
                Invoke("CheckTowelDone", 0.25f);
            }

            if(type == ToolType.Scraper)
            {
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SCRAPER);
                
            }
        }
        else if (Input.GetMouseButton(0))
        {
            Color color;
            Vector2 position = Input.mousePosition;


            if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out position))
            {
                // Strokes from the previous hit to the current one.
                Brush(position, preDrag);
                preDrag = position;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if(type == ToolType.Scraper)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.Stop();
                

            }
            if (!isTowelDone && isTowelCleanDone())
            {
                // CancelInvoke by name drops every pending CheckTowelDone call.
                CancelInvoke("CheckTowelDone");
                isTowelDone = true;
            }
        }
    }

    void CheckTowelDone()
    {
        if (!isTowelDone && isTowelCleanDone())
        {
            isTowelDone = true;
        }
        else
        {
            Invoke("CheckTowelDone", 0.25f);
        }
    }

    public void ShovelClean()
    {
        // GameObject.Find only finds active objects, so once the hint is hidden, later calls skip
        // this.
        if (GameObject.Find("ArrowShovel"))
        {
            GameObject.Find("ArrowShovel").SetActive(false);
        }

        Color color;
        Vector2 position = Input.mousePosition;


        if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out position))
        {
            // Passing Vector2.zero makes Brush dab at a single point.
            Brush(position, Vector2.zero);
        }
        else
        {
            
            Debug.LogWarning("Error Getting Color");
        }
        if (isShovelCleanDone())
        {
            Debug.LogWarning("Shovel clean Done");
        }
    }

    /// <summary>
    /// A p2 of exactly Vector2.zero is treated as no previous point, so the stroke becomes a single
    /// dab at p1. Texture changes only reach the GPU after the Apply at the end.
    /// </summary>
    void Brush(Vector2 p1, Vector2 p2)
    {
        if (p2 == Vector2.zero)
        {
            p2 = p1;
        }
        if(type == ToolType.Scraper)
        {
            Cleaner.ScraperClean(fillTexture, ref_Texture, p1, p2, scraperSize, hardness);
        }
        else if(type == ToolType.Towel)
        {
            Cleaner.TowelClean(fillTexture, p1, p2, brushRadious, hardness);
        }
        else
        {
            Cleaner.ShovelClean(fillTexture, ref_Texture, p1, scraperSize, hardness);
        }
        fillTexture.Apply();
    }

    /// <summary>
    /// Gets sprite color under mouse position
    /// </summary>
    /// <returns>return true if colour is found</returns>
    public bool GetSpritePixelColorUnderMousePointer(SpriteRenderer spriteRenderer, out Color color, out Vector2 position)
    {
        color = new Color();

        position = Vector2.zero;

        Vector2 screenPosition = Input.mousePosition;

       

        Vector2 viewportPosition = (Vector2)myCam.ScreenToViewportPoint(screenPosition);
        // For the shovel, the hit test follows the getPixalAt transform instead of the mouse.
        if (type == ToolType.shovel)
        {
            viewportPosition = (Vector2)myCam.WorldToViewportPoint(getPixalAt.position);
        }

        // Points outside the camera viewport cannot hit the sprite, so position stays zero and
        // false is returned.
        if (viewportPosition.x < 0
            || viewportPosition.x > 1
            || viewportPosition.y < 0
            || viewportPosition.y > 1)
        {
            return false;
        }

        Ray ray = myCam.ViewportPointToRay(viewportPosition);

        return IntersectsSprite(spriteRenderer, ray, out color, out position);
    }

    bool isScraperCleanDone()
    {
        Color32[] clrArr = fillTexture.GetPixels32();

        int count = 0;
        for (int i = 0; i < clrArr.Length; i++)
        {
            // Counts pixels under half alpha, 128 of 255. A fully scraped opaque pixel sits near
            // 115, so it counts.
            if (clrArr[i].a < 128)
            {
                count++;
            }
        }

        if (((float)count / (float)clrArr.Length) > 0.99f)
        {
            return true;
        }

        return false;
    }

    bool isTowelCleanDone()
    {
        // Counts every pixel of the copy, so areas already transparent in the source sprite count
        // as cleaned from the start.
        Color32[] clrArr = fillTexture.GetPixels32();

        int count = 0;
        for (int i = 0; i < clrArr.Length; i++)
        {
            if (clrArr[i].a < 128)
            {
                count++;
            }
        }
        
        percentageDone = ((float)count / (float)clrArr.Length);

        if (progressFill)
        {
            // The bar fills at 80 percent cleared, while completion needs over 90. fillAmount is
            // clamped to 0..1, so 0.85 shows a full bar yet still returns false.
            progressFill.fillAmount = percentageDone / 0.8f;
        }

        if (((float)count / (float)clrArr.Length) > 0.9f)
        {
            return true;
        }

        return false;
    }

    bool isShovelCleanDone()
    {
        Color32[] clrArr = fillTexture.GetPixels32();

        int count = 0;
        for (int i = 0; i < clrArr.Length; i++)
        {
            // Uses a stricter alpha limit of 90 together with an 80 percent share.
            if (clrArr[i].a < 90)
            {
                count++;
            }
        }

        percentageDone = ((float)count / (float)clrArr.Length);

        if (((float)count / (float)clrArr.Length) > 0.8f)
        {
            return true;
        }

        return false;
    }   
}
