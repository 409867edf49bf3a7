/*
 * Moves a door mesh between open and close marker transforms, either by sliding its position or by
 * turning its rotation, and reports progress through two static events. Start resolves the mesh
 * and fills in any missing markers from child objects named "Open" and "Close". Open raises
 * onDoorOpening, plays a sound, turns off the mesh's collider and starts the delayed opening
 * coroutine. Close starts the closing coroutine with no delay. In Auto mode, trigger contacts from
 * a player or follower NPC drive these calls, using state shared on the DoorMesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpener : MonoBehaviour {
    [HideInInspector]
    public Transform targetMesh;
    [HideInInspector]
    public DoorMesh doorMesh;
    [Header("Add 'DoorMesh' script to Target")]
    public string targetName;
    public Transform OpenPosition;
    public Transform ClosePosition;
    public float speed = 1f;
    public AnimationCurve curve;
    public string TaskName;

    public bool isOpen;

    public float openDelay;

    public bool playDoorSound = true;
    public DoorOpenCondition openCondition = DoorOpenCondition.Manual;
    public DoorOpenType Type;

    public delegate void OnDoorOpen(bool isOpen, string taskName);
    public delegate void OnDoorOpening(string taskName, DoorOpener doorOpener);

    public static event OnDoorOpen onDoorOpen;
    public static event OnDoorOpening onDoorOpening;

    private void Start() {
        // An empty TaskName falls back to targetName, so the events still carry an identifier.
        if (TaskName == string.Empty) {
            TaskName = targetName;
        }

        // When more than one DoorMesh is in the scene, targetName picks the object by name; when
        // there is exactly one, the name is ignored.
        if (FindObjectsOfType<DoorMesh>().Length > 1)
            targetMesh = GameObject.Find(targetName).transform;
        else
            targetMesh = FindObjectOfType<DoorMesh>().transform;

        doorMesh = targetMesh.GetComponent<DoorMesh>();

        if (OpenPosition == null) {
            OpenPosition = transform.Find("Open");
        }
        if (ClosePosition == null) {
            ClosePosition = transform.Find("Close");
        }
    }

    [ContextMenu("Open")]
    public void Open() {
        if (onDoorOpening != null)
            onDoorOpening(TaskName, this);

        // This cancels any running open or close, so two lerps cannot fight over the same
        // transform.
        StopAllCoroutines();

        if (playDoorSound)
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);

        StartCoroutine(OpenDoor());

        // The collider is turned off as soon as opening is requested, not when the motion ends.
        if (doorMesh.doorCollider)
            doorMesh.doorCollider.enabled = false;
    }

    [ContextMenu("Close")]
    public void Close() {
        StopAllCoroutines();

        if (playDoorSound)
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);

        StartCoroutine(CloseDoor());
    }

    IEnumerator OpenDoor() {
        // Only opening waits for openDelay.
        yield return new WaitForSeconds(openDelay);

        if (Type == DoorOpenType.Slide) {
            float time = 0;
            // The start pose is taken when the coroutine begins, so a reversed door continues from
            // wherever it stopped.
            Vector3 startPosition = targetMesh.position;
            Vector3 openPosition = OpenPosition.position;

            while (time < 1) {
                // time runs from 0 to 1, so speed 1 takes about one second and speed 2 about half
                // a second. Lerp clamps t at 1, so a final-frame overshoot lands exactly on the
                // target.
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, openPosition, time);
                yield return null;
            }

            // onDoorOpen fires with true only after the motion completes.
            if (onDoorOpen != null)
                onDoorOpen(true, TaskName);
        }
        else {
            float time = 0;
            Quaternion startRotation = targetMesh.rotation;
            Quaternion openRotation = OpenPosition.rotation;

            while (time < 1) {
                time += Time.deltaTime * speed;
                targetMesh.rotation = Quaternion.Lerp(startRotation, openRotation, time);
                yield return null;
            }

            if (onDoorOpen != null)
                onDoorOpen(true, TaskName);
        }

        yield return null;
    }

    IEnumerator CloseDoor() {
        if (Type == DoorOpenType.Slide) {
            float time = 0;
            Vector3 startPosition = targetMesh.position;
            Vector3 closePosition = ClosePosition.position;

            while (time < 1) {
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, closePosition, time);
                yield return null;
            }

            // The same event reports a finished close with false.
            if (onDoorOpen != null)
                onDoorOpen(false, TaskName);
        }
        else {
            float time = 0;
            Quaternion startRotation = targetMesh.rotation;
            Quaternion closeRotation = ClosePosition.rotation;

            while (time < 1) {
                time += Time.deltaTime * speed;
                targetMesh.rotation = Quaternion.Lerp(startRotation, closeRotation, time);
                yield return null;
            }

            if (onDoorOpen != null)
                onDoorOpen(false, TaskName);
        }

        yield return null;
    }

    void OnTriggerEnter(Collider other) {
        if (openCondition == DoorOpenCondition.Auto) {
            // The shared isDoorOpen flag stops a second opener on the same mesh from reopening it.
            if (!isOpen && !doorMesh.isDoorOpen) {
                if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>()) {
                    Open();
                    isOpen = true;
                    doorMesh.isDoorOpen = true;
                    doorMesh.opener = this;
                }
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if (openCondition == DoorOpenCondition.Auto) {
            if (!isOpen) {
                if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>()) {
                    // The close goes through the opener recorded on entry, which may be a
                    // different DoorOpener, and then clears the shared state.
                    if (doorMesh.opener != null) {
                        doorMesh.opener.Close();
                        doorMesh.opener.isOpen = false;
                        doorMesh.isDoorOpen = false;
                        doorMesh.opener = null;
                    }
                }
            }
        }
    }

    public enum DoorOpenCondition {
        Auto, Manual
    }

    public enum DoorOpenType {
        Slide, Rotate
    }
}
