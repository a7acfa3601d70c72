/// <summary>
/// The values are implicit 0 to 12. Appending a member keeps the existing numbers, while inserting
/// one shifts them.
/// </summary>
public enum ItemType {
    materion,	// 재화
    badge,
    ticket,
    gachakey,
    potion,		// 소모품?
    boost,
    igitem,
    gacha,
    profileicon,//프로필 아이콘
    emoticonpack,//이모티콘 묶음
    emoticon,    //이모티콘 낱개
    emblem,
    costume,
}
