/*
 * Shows a paged dialogue in a TextMesh. OnEnable resets the page to 1; game writes that page's
 * text, and ok advances one page unless GameVar.COMPLETE is set, in which case it hides the object
 * instead. ending writes a separate closing message.
 */
using UnityEngine;

public class CtrAlicePop : MonoBehaviour
{
	public TextMesh txt;

	int index = 1;

    void SetText(string s)
    {		
		txt.text = s;
    }

	void OnEnable ()
	{
		index = 1;
	}

	public void game()
	{
		switch (index) {
		case 1:
			txt.text = string.Empty;
			txt.text = "반가워요. 전 이마을에서 살고 있는 엘리스라고 해요..";
			break;
		case 2:
			txt.text = string.Empty;
			txt.text = "당신을 부른 이유는, 다름이 아니라...\n저희 언니 일때문이에요.ㅜㅜ";
			break;
		case 3:
			txt.text = string.Empty;
			txt.text = "저희 언니가 사악한 마녀의 주술에 걸려, 미쳐가고 있어요.\n같은 마을 사람들까지도 공격을 하고 있어요.\n그래서 할수 없이 아래쪽 던전감옥에 가둬놨답니다.ㅜㅜ\n불쌍한 우리 언니...";
			break;
		case 4:
			txt.text = string.Empty;
			txt.text = "제발 주술에 걸린 저희 언니에게 치료약을 가져다 주세요..\n던전감옥은 바로 아래쪽에 있어요...꼭 도와주세요..";
			break;
		case 5:
			txt.text = string.Empty;
			txt.text = "각 구역의 설명은 펫말에 표시되어있고,\n구역 입장은 웜홀로 들어가시면 되요..힘내세요!";
			break;
		// Reached when ok moves the index from 5 to 6, so the dialogue hides itself.
		default:
			gameObject.SetActive (false);
			break;
		}
	}

	public void ending()
	{
		txt.text = string.Empty;
		txt.text = "감사합니다. 저희언니를 구해주셨어요^^\n덕분에 지금 너무 행복하게 살고있답니다.\n정말 고마워요~";
	}

	public void ok()
	{
		if (!GameVar.COMPLETE) {
			index++;
			game ();
		} else {
gameObject.SetActive (false);
		}
	}
}
