/*
 * Remembers the Selectionnable most recently broadcast by MouseRaycast and triggers its actions on
 * Action1 or Action2. A pickaxe sound plays as well for pickaxe actions.
 */
using UnityEngine;

public class PlayerAction : MonoBehaviour
{
    Selectionnable selectionnable;
    public SoundPlayerComponent pickaxeSoundPlayer;


    void Start()
    {
      MouseRaycast.OnSelectObject += OnSelectObject;
      MouseRaycast.OnDeSelectObject += OnDeSelect;
    }

    void OnDestroy()
    {
      MouseRaycast.OnSelectObject -= OnSelectObject;
      MouseRaycast.OnDeSelectObject -= OnDeSelect;
    }

    void OnDeSelect()
    {
      selectionnable = null;
    }

    void OnSelectObject(Selectionnable selectionnable, float distance)
    {
      this.selectionnable = selectionnable;
    }

    void Update()
    {
      // Both buttons are checked independently, so both actions can run in the same frame.
      if (Input.GetButtonDown("Action1") && selectionnable != null)
      {
        selectionnable.UseAction1();
        if(selectionnable.pickaxeAction){
          pickaxeSoundPlayer.Play();
        }
      }
      if (Input.GetButtonDown("Action2") && selectionnable != null)
      {
        selectionnable.UseAction2();
        if(selectionnable.pickaxeAction){
          pickaxeSoundPlayer.Play();
        }
      }
    }
}
