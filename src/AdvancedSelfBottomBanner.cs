/*
 * A SelfBanner variant whose Show records only the display-test flag.
 */
using UnityEngine;

public class AdvancedSelfBottomBanner : SelfBanner {

	public void Show(bool displayTest, string screenName){
		this.displayTest = displayTest;
	}
}
