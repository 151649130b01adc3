/*
 * Helpers that turn numbers into padded letter codes, copy a Vector2 into a shared Vector3 buffer,
 * and turn seconds into mm:ss.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour {
	private static Vector3 poolVector3=new Vector3(0,0,0);
	public static string convertNumberToLetter(float number){
		string convertion=string.Empty;
		
		int ctrPower=calcPowerRequired(number,26f);
		for(int i=ctrPower;i>=0;i--){
			if(i!=0){
				// Example: 27 needs power 1, which gives B for 27/26 and B for 27%26, padded to
				// aaaBB.
				convertion+=System.Convert.ToChar(65+(int)(number/Mathf.Pow(26f,i))%26).ToString();
			}
			else{
				convertion+=System.Convert.ToChar(65+(int)(number%26)).ToString();
			}
		}
		return convertion.PadLeft(5,'a');
	}
	static int calcPowerRequired(float number,float pivot){
		int calcVal=0;
		float number2=number;
		while(number2>=pivot){
			calcVal++;
			number2=number/(Mathf.Pow(pivot,calcVal));
		}
		return calcVal;
	}
	public static Vector3 fillVector3(Vector2 pos){
		poolVector3.x=pos.x;
		poolVector3.y=pos.y;
		poolVector3.z=0f;
		// Vector3 is a struct, so callers receive a copy of the buffer.
		return poolVector3;
	}
	public static string convetTimeToString(int sec){
		// Example: 125 seconds gives 02:05.
		return (sec/60).ToString("00")+":"+(sec%60).ToString("00");
	}
}
