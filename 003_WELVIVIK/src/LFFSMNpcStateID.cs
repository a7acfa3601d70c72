public enum LFFSMNpcStateID
{
    Null,
    //하위호환을 위해 int형 index 바꾸지 마세요
    Idle,
    Move,
    Chase,
    Attack,
    Die,
}
