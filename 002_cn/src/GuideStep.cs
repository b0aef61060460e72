/// <summary>
/// Beginner-guide step ids as BeginnerGuideWnd switches on them: sN is row 300000+N of the guide
/// table (the steps BeginnerGuideEvent walks from 300001 upward).
/// </summary>
public enum GuideStep
{
    s1 = 300001,
    s2 = 300002,
    s5 = 300005,
    s8 = 300008,
    s11 = 300011,
    s13 = 300013,
    s18 = 300018,
    s21 = 300021,
    s23 = 300023,
    s26 = 300026,
    s30 = 300030,
    s34 = 300034,
    s38 = 300038,
    s44 = 300044,
    s49 = 300049,
    s64 = 300064,
    s66 = 300066,
    s74 = 300074,
    s76 = 300076,
    s77 = 300077,
    s89 = 300089,
    s100 = 300100,
    s105 = 300105,
    s112 = 300112,
}
