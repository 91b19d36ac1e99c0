/*
 * Steers a bullet toward the object tagged "Player" each frame and destroys it after one second.
 * Any collision destroys it; hitting the player or main camera also sets a static flag shared by
 * all bullets and broadcasts ApplyDamage with 5.
 */
using UnityEngine;

[System.Serializable]
public class MIniTanksBulletCollision : MonoBehaviour {
  [System.NonSerialized]
    public static bool isDrawBloodTexture;
    public Texture aTexture;
  private float alpha;
  public GameObject damageGO;

    
  public bool ok;
  public int abc;

  public Transform player;
  public Transform bulletTransform;
  
 public void  Start (){
    	bulletTransform = transform;
	player = GameObject.FindGameObjectWithTag ("Player").transform; 

    // One-second lifetime at 90 units per second limits travel to about 90 units.
    Destroy(this.gameObject,1);
  
  }
  
  public void  Update (){
  
  // MoveTowards never overshoots the target.
  bulletTransform.position = Vector3.MoveTowards (bulletTransform.position, player.position, 90.0f * Time.deltaTime);
  
  
  
  }
    
    public void OnCollisionEnter(Collision other){
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "MainCamera"){
                isDrawBloodTexture = true; //ENABLE TEXTURE
            other.gameObject.BroadcastMessage("ApplyDamage", 5.0f, SendMessageOptions.DontRequireReceiver);    

        Destroy (this.gameObject);
		}else{
            // Because the flag is static, a later miss by any bullet clears it.
            isDrawBloodTexture = false;
            Destroy(this.gameObject);
    }
    
	}
    
    public void TextureDisabled()
    {
        

    }

    public void falsify()
    {

        isDrawBloodTexture = false;  
    }
  public void  Main (){}
  
  
}
