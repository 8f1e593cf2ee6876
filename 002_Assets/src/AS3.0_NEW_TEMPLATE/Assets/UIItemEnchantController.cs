using UnityEngine;

//아이템 강화 스크립트 구동을 위한 리플레이스 클래스
public class ItemEnchantController : MonoBehaviour
{

}
