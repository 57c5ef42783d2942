using UnityEngine;

/// <summary>
/// Provides an on-screen test of Rigidbody force modes. OnGUI shows two text fields for the X and Y
/// force and one button per ForceMode. FixedUpdate parses the text into a force and applies it in a
/// single physics step, then sets isRun so nothing more happens until Reset. Reset returns the body
/// to its start position with zero velocity.
/// </summary>
public class ForceModeExample : MonoBehaviour
{
    ModeSwitching m_ModeSwitching;

    float m_ForceX, m_ForceY;

    string m_ForceXString = string.Empty, m_ForceYString = string.Empty;

    Vector3 m_StartPos, m_StartForce, m_NewForce;

    Rigidbody m_Rigidbody;

    float m_Result;

    /// <summary>
    /// Set after one force has been applied, and cleared only by the Reset button, so each mode
    /// button acts on one physics step.
    /// </summary>
    bool isRun;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();

        m_ModeSwitching = ModeSwitching.Start;
        m_NewForce = new Vector3(-5, 1, 0);
        m_ForceX = 0f;
        m_ForceY = 0f;
        m_ForceXString = "0";
        m_ForceYString = "0";
        m_StartPos = transform.position;
        // This stores the Rigidbody's starting position, not a force.
        m_StartForce = m_Rigidbody.transform.position;
    }

    void FixedUpdate()
    {
        // While a force has been applied and Reset has not been pressed, the body moves freely
        // under physics alone.
        if (isRun)
            return;

        // In Start mode m_NewForce keeps its previous value. Otherwise it takes the values typed in
        // the text fields.
        if (m_ModeSwitching != ModeSwitching.Start)
        {
            MakeCustomForce();
            // Text that fails to parse gives 0. For example, "3.5" and "abc" give (3.5, 0, 0). In
            // Start mode the force keeps its last value, initially (-5, 1, 0).
            m_NewForce = new Vector3(m_ForceX, m_ForceY, 0);
        }
        switch (m_ModeSwitching)
        {
            // In Start mode, every physics step puts the body back at its start and zeroes its
            // velocity, holding it there until a mode button is pressed.
            case ModeSwitching.Start:
                transform.position = m_StartPos;
                m_Rigidbody.transform.position = m_StartForce;
                m_Rigidbody.velocity = new Vector3(0, 0, 0);
                break;
            // Force and Acceleration are continuous modes scaled by the fixed time step, so a
            // single call gives only one step's worth. Impulse and VelocityChange apply at once.
            // Acceleration and VelocityChange ignore mass.
            case ModeSwitching.Acceleration:
                MakeCustomForce();
                m_Rigidbody.AddForce(m_NewForce, ForceMode.Acceleration);
                isRun = true;
                break;
            case ModeSwitching.Force:
                MakeCustomForce();
                m_Rigidbody.AddForce(m_NewForce, ForceMode.Force);
                isRun = true;
                break;
            case ModeSwitching.Impulse:
                MakeCustomForce();
                m_Rigidbody.AddForce(m_NewForce, ForceMode.Impulse);
                isRun = true;
                break;
            case ModeSwitching.VelocityChange:
                MakeCustomForce();
                m_Rigidbody.AddForce(m_NewForce, ForceMode.VelocityChange);
                isRun = true;
                break;
        }
    }

    void OnGUI()
    {
        // Each field holds at most 25 characters. Its text is read again on every FixedUpdate
        // outside Start mode.
        m_ForceXString = GUI.TextField(new Rect(300, 10, 200, 20), m_ForceXString, 25);
        m_ForceYString = GUI.TextField(new Rect(300, 30, 200, 20), m_ForceYString, 25);

        // The buttons are stacked 30 pixels apart at x = 100. Pressing Reset both returns to Start
        // mode and re-arms a single application.
        if (GUI.Button(new Rect(100, 0, 150, 30), "Reset"))
        {
            m_ModeSwitching = ModeSwitching.Start;
            isRun = false;
        }

        if (GUI.Button(new Rect(100, 30, 150, 30), "Apply Acceleration"))
        {
            m_ModeSwitching = ModeSwitching.Acceleration;
        }

        if (GUI.Button(new Rect(100, 60, 150, 30), "Apply Impulse"))
        {
            m_ModeSwitching = ModeSwitching.Impulse;
        }
        if (GUI.Button(new Rect(100, 90, 150, 30), "Apply Force"))
        {
            m_ModeSwitching = ModeSwitching.Force;
        }
        if (GUI.Button(new Rect(100, 120, 150, 30), "Apply Velocity Change"))
        {
            m_ModeSwitching = ModeSwitching.VelocityChange;
        }
    }

    //Use this to convert the inputted values to valid floats
    float ConvertToFloat(string Name)
    {
        //Turn the Strings to valid floats
        float.TryParse(Name, out m_Result);

        //Return the Valid float
        return m_Result;
    }

    /// <summary>
    /// float.TryParse writes 0 to its output on failure, so empty or non-numeric fields give a zero
    /// component.
    /// </summary>
    void MakeCustomForce()
    {
        //Use our ConvertToFloat function to convert the inputted text to valid floats
        m_ForceX = ConvertToFloat(m_ForceXString);

        //Use our ConvertToFloat function to convert the inputted text to valid floats
        m_ForceY = ConvertToFloat(m_ForceYString);
    }

    /// <summary>
    /// Start means holding the body at its start rather than applying a force.
    /// </summary>
    enum ModeSwitching
    {
        Start,
        Impulse,
        Acceleration,
        Force,
        VelocityChange,
    }
}
