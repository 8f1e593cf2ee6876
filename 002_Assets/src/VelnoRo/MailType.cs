// 우편 종류 : MailManager.MAIL_TYPE 뒤의 광고 우편, ALL 은 종류 수
public enum MailType
{
	ADVERTISE = (int)MailManager.MAIL_TYPE.MAIL_TYPE_PRESENT_COLLECTION_REWARD + 1,
	ALL,
}
