/*
 * Removes duplicate copies of the persistent shop, dialog box and sound manager objects, found by
 * tag. For any tag with more than one match, the framesPassed counters of the first two found are
 * compared. The one with the lower count, the newer copy, is destroyed, so the copy that has been
 * running longest survives.
 */
using UnityEngine;

public class DeleteDoubleThings : MonoBehaviour {
    public static void DeleteNow()
    {
        GameObject[] shop = GameObject.FindGameObjectsWithTag("Shop");
        if (shop.Length > 1)
        {
            for (int i = 0; i < shop.Length; i++)
            {
                // On a tie, shop[0] is destroyed. Destroy takes effect at the end of the frame, so
                // both array entries can still be read on every pass of the loop.
                if (shop[0].GetComponent<ShopManager>().framesPassed>shop[1].GetComponent<ShopManager>().framesPassed)
                {
                    Destroy(shop[1]);
                }
                else
                {
                    Destroy(shop[0]);
                }
            }
        }


        GameObject[] dialog = GameObject.FindGameObjectsWithTag("DialogBox");
        if (dialog.Length > 1)
        {
            for (int i = 0; i < dialog.Length; i++)
            {
                // Same rule as for shops, using each DialogManager's frame counter.
                if (dialog[0].GetComponent<DialogManager>().framesPassed > dialog[1].GetComponent<DialogManager>().framesPassed)
                {
                    Destroy(dialog[1]);
                }
                else
                {
                    Destroy(dialog[0]);
                }
            }
        }


        GameObject[] sound = GameObject.FindGameObjectsWithTag("SoundManager");
        if (sound.Length > 1)
        {
            for (int i = 0; i < sound.Length; i++)
            {
                // Same rule again for SoundManager copies.
                if (sound[0].GetComponent<SoundManager>().framesPassed > sound[1].GetComponent<SoundManager>().framesPassed)
                {
                    Destroy(sound[1]);
                }
                else
                {
                    Destroy(sound[0]);
                }
            }
        }
    }
}
