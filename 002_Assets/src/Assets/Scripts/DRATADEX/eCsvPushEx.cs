// tb_push_csv 의 컬럼 번호
public enum eCsvPushEx
{
    ePushID = 0,
    eAfter,
    eType,
    eOption,
    eIcon,
    eSound,
    eVib,
    eActive,
    eAlert,
    eMsg,
    eTitle,
    eTicker,
}
