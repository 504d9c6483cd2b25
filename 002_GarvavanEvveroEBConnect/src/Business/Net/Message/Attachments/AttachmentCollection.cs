/*
 * ArrayList whose indexer returns items as Attachment; reading a non-Attachment item through it
 * throws InvalidCastException.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments
{
  using System.Collections;

	internal class AttachmentCollection : ArrayList
	{
    public Attachment this[int index]
    {
      get
      {
        return (Attachment)base[index];
      }
    }

    public AttachmentCollection()
      : base()
    {

    }
  }
}
