using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public float UpdateInterval = 0.5f;
    private float _accum; // FPS accumulated over the interval
    private int _frames; // Frames drawn over the interval
    private float _timeleft; // Left time for current interval
    private string _text;
    private float _fps;
    
    private void Start()
    {
        _timeleft = UpdateInterval;
    }
    
    private void Update()
    {
        _timeleft -= Time.deltaTime;
        // Sums the per-frame rate, so the shown value is a mean of frame rates. For example, 15
        // frames at 1/30 s give 450 / 15 = 30. A paused frame (timeScale 0, so deltaTime 0) adds 0
        // rather than 0/0.
        _accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
        ++_frames;
    
        // Interval ended - update GUI text and start new interval
        if( _timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            _fps = (_accum / _frames);
            _text = System.String.Format("{0:F2} FPS",_fps);
            _timeleft = UpdateInterval;
            _accum = 0.0f;
            _frames = 0;
        }
    }

    private void OnGUI()
    {
        // Below 10 shows red, 10 to under 30 shows yellow, and 30 or more shows green.
        if (_fps < 10)
            GUI.color = Color.red;
        else if (_fps < 30)
            GUI.color = Color.yellow;
        else
            GUI.color = Color.green;
        // Text stays null until the first interval ends.
        GUILayout.Button(_text);
    }
}
