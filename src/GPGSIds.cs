/// <summary>
/// Google Play Games achievement ids. These are placeholders: the real ids come from the Play
/// Console.
/// </summary>
public static class GPGSIds {
    public const string achievement_primo_passo = "achievement_primo_passo_id";
    public const string achievement_principiante_l_inguaggio = "achievement_principiante_l_inguaggio_id";
    public const string achievement_programmatore_intermedio = "achievement_programmatore_intermedio_id";
    public const string achievement_guru_del_codice = "achievement_guru_del_codice_id";
    public const string achievement_maestro_nell_arte_del_codice = "achievement_maestro_nell_arte_del_codice_id";
    public const string achievement_velocista_del_codice = "achievement_velocista_del_codice_id";
}
