using System;
using System.Collections.Generic;
using UnityEngine;


/// This component is meant to control displaying the single camera views to the Game view in SplitScreen mode.
/// Any camera with this component attached gets its viewport adjusted based on:
///   The mode desired
///     Any components inheriting from SplitScreenManager that are enabled
///     How many of these components are enabled
///     Each component's set index in the overall output
///     The index of the two cameras should be independant and not reusable after being set.

[RequireComponent(typeof(Camera))]
public class SplitScreenManager : MonoBehaviour, IComparable<SplitScreenManager>
{
    // static, so these won't affect any serialized data
    private static SplitScreenMode m_mode = SplitScreenMode.Vertical;
    
    private static List<SplitScreenManager> m_allCams = new List<SplitScreenManager>();
    [SerializeField]
    private int m_priority  = 1;
    

    public static SplitScreenMode mode { get { return m_mode; } set { m_mode = value; UpdateAllCameraViewports(); } }
    public int CompareTo(SplitScreenManager other) { return other.m_priority - this.m_priority; }
    public int priority { get { return m_priority; } set { m_priority = value; UpdateAllCameraViewports(); } }


    void Start() { }
    void OnEnable()
    {
        m_allCams.Add(this);
        UpdateAllCameraViewports();
    }
    void OnDisable()
    {
        m_allCams.Remove(this);
        UpdateAllCameraViewports();
    }

    // this marks the cameras of a split screen component for viewport changes
    private static void UpdateAllCameraViewports()
    {
        if (m_allCams == null) return;
        if (m_allCams.Count == 0) return;
        m_allCams.Sort();
        var layout = m_mode != SplitScreenMode.Automatic ? m_mode : Screen.width >= Screen.height ? SplitScreenMode.Vertical : SplitScreenMode.Horizontal;
        if (layout == SplitScreenMode.Vertical)
        {
            switch (m_allCams.Count)
            {
                case 1: m_allCams[0].camera.rect = new Rect(0f, 0f, 1f, 1f); break;
                case 2:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0, 0.5f, 1);
                        m_allCams[1].camera.rect = new Rect(0.5f, 0, 0.5f, 1);
                    } break;
                case 3:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0, 0.33f, 1);
                        m_allCams[1].camera.rect = new Rect(0.33f, 0, 0.33f, 1);
                        m_allCams[2].camera.rect = new Rect(0.66f, 0, 0.34f, 1);
                    } break;
                case 4:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0.5f, 0.5f, 0.5f);
                        m_allCams[1].camera.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
                        m_allCams[2].camera.rect = new Rect(0, 0, 0.5f, 0.5f);
                        m_allCams[3].camera.rect = new Rect(0.5f, 0, 0.5f, 0.5f);
                    } break;
            }
        }
        else if (layout == SplitScreenMode.Horizontal)
        {
            switch (m_allCams.Count)
            {
                case 1: m_allCams[0].camera.rect = new Rect(0f, 0f, 1f, 1f); break;
                case 2:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0.5f, 1, 0.5f);
                        m_allCams[1].camera.rect = new Rect(0, 0  , 1, 0.5f);
                    } break;
                case 3:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0, 1, 0.33f);
                        m_allCams[1].camera.rect = new Rect(0, 0.33f, 1, 0.33f);
                        m_allCams[2].camera.rect = new Rect(0, 0.66f, 1, 0.34f);
                    } break;
                case 4:
                    {
                        m_allCams[0].camera.rect = new Rect(0, 0.5f, 0.5f, 0.5f);
                        m_allCams[1].camera.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
                        m_allCams[2].camera.rect = new Rect(0, 0, 0.5f, 0.5f);
                        m_allCams[3].camera.rect = new Rect(0.5f, 0, 0.5f, 0.5f);
                    } break;
            }
        }
    }


    // sets how the cameras are split to maximize screen usage
    public enum SplitScreenMode { Automatic, Horizontal, Vertical }
}
