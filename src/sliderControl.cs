/*
 * Animates a slider between its two ends as a two-state toggle. play sets isplay, and Update then
 * calls changge every frame, which moves the value toward 0 while _isSlide is true or toward 1
 * otherwise. Reaching an end stops play, flips _isSlide and restyles the label. RestSlide forces
 * the slide state, the thumb sprite, the label text and a value of 1, without touching isplay.
 */
using UnityEngine;

public class sliderControl : MonoBehaviour {

    public UISprite thumb;
    public UISlider Slider;
    bool isplay = false;
    public UILabel txt;
    public float spacetime = 0.2f;
	void Start () 
    {
	    
	}
    public void play()
    {
        isplay = true;
    }
    private bool _isSlide = true;
    public bool GetSlider()
    {
        return _isSlide;
    }
	// Update is called once per frame
	void Update () 
    {
        if (isplay)
        {
            changge();
        }
	}
    void changge()
    {
        if (_isSlide)
        {
            if (isplay)
            {
                thumb.spriteName = "锁定";
                // The step uses fixedDeltaTime, so it is the same every frame. With spacetime 0.2
                // and Unity's default fixed step of 0.02, the value changes by 0.004 per frame, so
                // moving from 1 to 0 takes 250 frames.
                Slider.value -= spacetime*Time.fixedDeltaTime;
                if (Slider.value <= 0)
                {
                    isplay = false;
                    _isSlide = false;
                    txt.color = new Color(218f/255f, 240f/255f, 255f/255f);
                    txt.effectColor = new Color (0f/255f, 52f/255f, 128f/255f);
                    txt.text = "고정";
                }
            }
        }
        else
        {
            if (isplay)
            {
                thumb.spriteName = "滑动";
                Slider.value += spacetime * Time.fixedDeltaTime;
                if (Slider.value >= 1)
                {
                    isplay = false;
                    _isSlide = true;
                    txt.color = new Color (255/255 , 255f/255f , 255f/255f);
                    txt.effectColor = new Color (129f/255f, 60f/255f, 0f/255f);
                    txt.text = "드래그";
                }
            }
        }
    }
    public void RestSlide()
    {
        _isSlide = true;
        thumb.spriteName = "滑动";
        Slider.value = 1;
        txt.text = "드래그";
    }
}
