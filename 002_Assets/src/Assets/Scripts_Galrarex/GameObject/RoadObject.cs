using UnityEngine;

//! 길 배치에서 사용한다.
public class RoadObject : MonoBehaviour
{	
}
