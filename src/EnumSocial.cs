/// <summary>
/// Names seven social networks and services; their underlying values follow declaration order from
/// zero.
/// </summary>
public enum EnumSocial
  {
      Vk,
      Facebook,
      Twitter,
      Odnoklasniki,
      Google,
      Mail,
      Baidu
  }
