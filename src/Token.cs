/*
 * Builds and checks time-limited tokens by serializing a Token to XML and passing it through
 * DefaultSettingsBusinessObject's Encrypt and Decrypt. Request tokens record the caller's user
 * agent and address and pass only for that same agent and address before expiry. Member tokens
 * carry a member key in Pass and are checked only for expiry.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Web;
using Belvidex.Components.Crm.BusinessObjects.Administration;

namespace Belvidex.Applications.Crm.Api
{
  [Serializable()]
  public class Token
  {
    private const int TOKEN_EXPIRATION_MINUTES = 1440; // 24 Hours

    private DateTime expiration;
    private string pass;
    private string userAgent;
    private string userIp;

    /// <summary>
    /// Parameterless constructor, needed by XmlSerializer in Deserialize and used by
    /// CreateMemberToken.
    /// </summary>
    public Token() { }
    private Token(HttpRequest request, String password)
    {
      // Uses local server time, as the checks do; a token made at 09:00 fails from exactly 09:00
      // the next day, since validity requires Expiration > Now.
      this.expiration = DateTime.Now.AddMinutes(TOKEN_EXPIRATION_MINUTES);
      this.userAgent = request.UserAgent;
      this.userIp = request.UserHostAddress;
      this.pass = password;
    }

    public DateTime Expiration
    {
      get
      {
        return expiration;
      }
      set
      {
        expiration = value;
      }
    }

    public string Pass
    {
      get
      {
        return pass;
      }
      set
      {
        pass = value;
      }
    }

    public string UserAgent
    {
      get
      {
        return userAgent;
      }
      set
      {
        userAgent = value;
      }
    }

    public string UserIp
    {
      get
      {
        return userIp;
      }
      set
      {
        userIp = value;
      }
    }

    public string Serialize()
    {
      // The empty default namespace on both serializers keeps Serialize and Deserialize reading
      // and writing the same unqualified elements.
      XmlSerializer serializer = new XmlSerializer(typeof(Token), string.Empty);
      StringWriter strings = new StringWriter();
      serializer.Serialize(strings, this);
      string serial = strings.ToString();

      // Reloading and taking OuterXml drops the indentation the serializer wrote, giving a compact
      // string to encrypt.
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(serial);
      serial = doc.OuterXml;

      return serial;
    }

    public static Token Deserialize(string xml)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(Token), string.Empty);
      StringReader strings = new StringReader(xml);

      return (Token)serializer.Deserialize(strings);
    }


    // Validates that both the user agent and ip have not changed.
    public static bool ValidateToken(HttpRequest request, string tokenString)
    {
      Token token = Token.Deserialize(DefaultSettingsBusinessObject.Current.Decrypt(tokenString));

      // Pass is not compared here; only the agent, the address and the expiry decide the result.
      return (
        token.UserAgent == request.UserAgent 
        && token.UserIp == request.UserHostAddress
        && token.Expiration > DateTime.Now);
    }

    public static string CreateToken(HttpRequest request, string password)
    {
      Token token = new Token(request, password);

      return DefaultSettingsBusinessObject.Current.Encrypt(token.Serialize());
    }

    // A member's token: the member key in Pass, valid until its expiration.
    public static string CreateMemberToken(string memberKey)
    {
      Token token = new Token() { Pass = memberKey, Expiration = DateTime.Now.AddMinutes(TOKEN_EXPIRATION_MINUTES) };

      return DefaultSettingsBusinessObject.Current.Encrypt(token.Serialize());
    }

    // Gives the member key of a member's token, or an empty string once it has expired.
    public static string ValidateMemberToken(string tokenString)
    {
      Token token = Token.Deserialize(DefaultSettingsBusinessObject.Current.Decrypt(tokenString));

      // An expired token gives an empty string, so callers must treat empty as invalid.
      return token.Expiration > DateTime.Now ? token.Pass : string.Empty;
    }
  }
}
