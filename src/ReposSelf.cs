/*
 * Puts an object back where it stood when the scene loaded. Awake records position and rotation,
 * plus motor torque and damping rate for a WheelCollider. Each mobjMissionRestart then restores
 * them.
 */
using UnityEngine;

public class ReposSelf : MonoBehaviour
{
    Vector3 mobjStartPos;
    Quaternion mobjStartRotation;
    float mfStartTorque;
    float mfStartDampingRate;

    void Awake()
    {
        InitializeVar();
    }

    void OnEnable()
    {
        ActionContainer.mobjMissionRestart += RestartMission;
    }

    void OnDisable()
    {
        ActionContainer.mobjMissionRestart -= RestartMission;
    }

    void InitializeVar()
    {
        mobjStartPos = transform.position;
        mobjStartRotation = transform.rotation;
        // Torque and damping are read only when a WheelCollider is present; otherwise they stay 0
        // and are never applied.
        if (IsWheel())
        {
            mfStartTorque = GetComponent<WheelCollider>().motorTorque;
            mfStartDampingRate = GetComponent<WheelCollider>().wheelDampingRate;
        }
    }

    void RestartMission()
    {
        transform.position = mobjStartPos;
        transform.rotation = mobjStartRotation;

        if (IsWheel())
        {
            ReposWheel();
        }
    }

    bool IsWheel()
    {
        return GetComponent<WheelCollider>() != null ? true : false;
    }

    void ReposWheel()
    {
        if (GetComponent<WheelCollider>() != null)
        {
            GetComponent<WheelCollider>().motorTorque = mfStartTorque;
            GetComponent<WheelCollider>().wheelDampingRate = mfStartDampingRate;
        }
    }
}
