/*
 * Arranges child objects on a ring of empty slot objects around this transform, and turns the ring
 * toward a chosen slot. changeNumberOfSlots builds the slots and moves existing children across to
 * them. Update rebuilds the slots whenever numberOfSlots differs from actualNumberOfSlots, spins
 * the slot at currentIdx in place, eases the other slots to fixed headings, and advances any turn
 * started by moveToIdx. setToIdx snaps the ring instead of turning it, and placeObjectAt and
 * clearSlot add and remove slot contents.
 */
using UnityEngine;

public class Carousel : MonoBehaviour{
    
    public int numberOfSlots = 18;
    public float radius = 1;

    private int actualNumberOfSlots;
    public int currentIdx = 0;
    private int previousIdx = 0;
    public GameObject[] slots;

    private float previousRotation;
    private float targetRotation;
    private float totalMoveTime;
    private float moveTime;

    void Start (){
        changeNumberOfSlots(numberOfSlots);
    }
	void Update () {
        if (numberOfSlots != actualNumberOfSlots)
            changeNumberOfSlots(numberOfSlots);
        
        // Headings depend on a slot's distance from currentIdx. With 18 slots and currentIdx 3, i
        // = 1 picks slot 4 and eases it toward 20 degrees.
        float slotAngle = 360.0f/actualNumberOfSlots;

        for (int i = 0; i < slots.Length; i++) {
            int newIdx = (i+currentIdx)%slots.Length;

            Vector3 angles = slots[newIdx].transform.eulerAngles;
            if (newIdx == currentIdx) {
                //for the current one, just keep rotating it
                angles.y -= Time.deltaTime*50;
            } else {
                //for the others, always move towards the correct angle
                angles.y = Mathf.LerpAngle(angles.y, slotAngle*i, Time.deltaTime*5.0f);
            }
            slots[newIdx].transform.eulerAngles = angles;

        }

        if (moveTime > 0) {
            // Counts down four times faster than real time, so a moveTime of 1 finishes in a
            // quarter of a second. t is clamped so the last frame lands exactly on targetRotation.
            moveTime -= Time.deltaTime*4.0f;
            float t = Mathf.Max(0, Mathf.Min(1, 1-moveTime/totalMoveTime));

            //make sure that the horses appear to still be rotating
            Vector3 angles = this.transform.localEulerAngles;
            angles.y = Mathf.SmoothStep(previousRotation, targetRotation, t);
            this.transform.localEulerAngles = angles;
        }
	}

    public void changeNumberOfSlots (int newNumberOfSlots) {changeNumberOfSlots(newNumberOfSlots, 0);}
    public void changeNumberOfSlots (int newNumberOfSlots, float yOffset) {
        currentIdx = 0;

        GameObject[] newSlots = new GameObject[newNumberOfSlots];

        // Each slot is turned slotAngle further than the one before, then pushed radius units
        // along its own forward axis, so 18 slots sit 20 degrees apart.
        float slotAngle = 360.0f/newNumberOfSlots;

        for (int i = 0; i < newNumberOfSlots; i++) {
            newSlots[i] = new GameObject();
            newSlots[i].transform.parent = this.transform;

            Vector3 vec = new Vector3(0, yOffset, 0);
            newSlots[i].transform.localPosition = vec;

            Vector3 angles = newSlots[i].transform.localEulerAngles;
            angles.y += slotAngle*i;
            newSlots[i].transform.localEulerAngles = angles;

            newSlots[i].transform.position += newSlots[i].transform.forward*radius;

            //when we are copying, make sure we move the objects across
            if (slots != null && i < slots.Length) {
                // Walks backward because reparenting removes a child from this slot's list at
                // once. Local rotation is saved first and restored, so the item keeps its facing
                // in the new slot.
                for (int j = slots[i].transform.childCount - 1; j >= 0; j--) {
                    GameObject child = slots[i].transform.GetChild(j).gameObject;
                    Vector3 vec2 = child.transform.localEulerAngles;
                    child.transform.parent = newSlots[i].transform;
                    child.transform.localPosition = vec;
                    child.transform.localEulerAngles = vec2;
                }
                Destroy(slots[i]);
            }
        }
        // Old slots beyond the new count are destroyed together with anything still parented to
        // them.
        for (int i = newNumberOfSlots; slots != null && i < slots.Length; i++)
            Destroy(slots[i]);
        slots = newSlots;

        // Both counts are set so that Update does not rebuild the slots again on the next frame.
        numberOfSlots = newNumberOfSlots;
        actualNumberOfSlots = newNumberOfSlots;
    }

    public void moveToIdx (int idx, float moveTime) {
        idx = Mathf.Max(0, Mathf.Min(idx, actualNumberOfSlots));

        previousRotation = this.transform.localEulerAngles.y;
        targetRotation = idx * (360f/numberOfSlots);

        // Shifts one end by 360 so SmoothStep takes the short way across zero. From 10 to 340, the
        // start becomes 370 and the ring turns 30 degrees back instead of 330 forward.
        if ((previousRotation <= 90) && (targetRotation >= 270)) {
            previousRotation = previousRotation + 360;
        } else if ((targetRotation <= 90) && (previousRotation >= 270)) {
            targetRotation = targetRotation + 360;
        }

        totalMoveTime = moveTime;
        this.moveTime = moveTime;
    }

    public void setToIdx (int idx) {
        idx = Mathf.Max(0, Mathf.Min(idx, actualNumberOfSlots));

        targetRotation = idx * (360f/numberOfSlots);
        previousRotation = targetRotation;
        this.transform.localEulerAngles = new Vector3(0, targetRotation, 0);
    }

    public void placeObjectAt(GameObject objectToPlace, int slotIdx) {
        // Reparenting keeps the object's world rotation, while zeroing the local position puts it
        // on the slot centre.
        slotIdx = Mathf.Max(0, Mathf.Min(slotIdx, actualNumberOfSlots - 1));
            
        objectToPlace.transform.parent = slots[slotIdx].transform;
        objectToPlace.transform.localPosition = Vector3.zero;
    }

    public void clearSlot (int slotIdx) {
        slotIdx = Mathf.Max(0, Mathf.Min(slotIdx, actualNumberOfSlots - 1));

        if (slots[slotIdx].transform.childCount == 0)
            return;
        
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed while
        // this loop runs.
        for (int i = 0; i < slots[slotIdx].transform.childCount; i++) {
            Destroy(slots[slotIdx].transform.GetChild(i).gameObject);
        }
    }
}
