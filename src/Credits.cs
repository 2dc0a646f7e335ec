using UnityEngine;

/// <summary>
/// Credits screen; its roll moves up over a set time.
/// </summary>
public class Credits : MenuScreen {
	public static Credits instance;
	public Transform roll;
	public float rollDistance = 20f;
	public float rollTime = 30f;
	Vector3 rollStart;
	DG.Tweening.Tweener rollTween;

	void Awake(){
		instance = this;
	}

	public override void Init(){
		base.Init();
		rollStart = roll.localPosition;
	}

	public void StartCredits(){
		if(rollTween != null){
			rollTween.Kill();
		}
		roll.localPosition = rollStart;
		rollTween = DG.Tweening.DOTween.To(()=> roll.localPosition, x=> roll.localPosition = x, rollStart + Vector3.up * rollDistance, rollTime);
	}
}
