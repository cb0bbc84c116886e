/*
 * Lets the arm pick up and drop targets with one key, but only in the PLAYING state. Free targets
 * live in GameController's Targets list. Picking one up removes it from the list and parents it to
 * this object so it follows the arm. Dropping it either scores it at the siphon, where it is
 * destroyed and a replacement is spawned, or returns it to the target parent and the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Clamp : MonoBehaviour
{
    public KeyCode key = KeyCode.Space;
    public Target Carrying = null;
    public CanvasScaler CanvasScaler;

    void Start()
    {
        
    }

    void Update()
    {
        if (GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }

        if (Input.GetKeyDown(key))
        {
            if (Carrying == null)
            {
                // Dividing by the canvas scale factor measures distances in canvas reference
                // units; with a scale of 2, a world gap of 80 becomes 40, which is inside the
                // pickup range of 50.
                Vector3 mypos = transform.position / CanvasScaler.scaleFactor;
                Target toPickUp = null;
                foreach (Target t in GameController.obj.Targets)
                {
                    Vector3 tpos = t.transform.position / CanvasScaler.scaleFactor;
                    if (Vector2.Distance(mypos, tpos) < 50)
                    {
                        toPickUp = t;
                        // The first target in list order that is within range is taken, not the
                        // nearest one.
                        break;
                    }
                }

                if (toPickUp != null)
                {
                    GameController.obj.Targets.Remove(toPickUp);
                    toPickUp.transform.SetParent(transform);
                    Carrying = toPickUp;
                }
            }
            else
            {
                Vector3 tpos = Carrying.transform.position / CanvasScaler.scaleFactor;
                Vector3 siphonPos = GameController.obj.Siphon.transform.position / CanvasScaler.scaleFactor;
                Debug.Log(Vector2.Distance(siphonPos, tpos));
                if (Vector2.Distance(siphonPos, tpos) < 100)
                {
                    GameController.obj.Score += 1;
                    Destroy(Carrying.gameObject);
                    GameController.obj.SpawnTarget();
                }
                else
                {
                    Carrying.transform.SetParent(GameController.obj.TargetParent);
                    GameController.obj.Targets.Add(Carrying);
                }
                Carrying = null;
            }
        }
    }
}
