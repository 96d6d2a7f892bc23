/*
 * Picks the template for a service-record entry from its direction and content type, using
 * record-specific resource keys looked up from the item container.
 */
using CYSAVEX.Model;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.UserControl
{
    public class MsgList_Record_DataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            ServiceRecordDetailModel display = (ServiceRecordDetailModel)item;
            DataTemplate dataTemplate = null;

            if (display != null)
            {
                // Direction comes from Redirection and content type from MessageType; for example,
                // Send with ContentType.Pic gives "send_record_pic_datatemplate". There is no
                // Robot case, so robot entries and any other direction get a null template.
                switch (display.Redirection)
                {
                    case MsgType.Send:
                        dataTemplate = element.FindResource(display.MessageType == ContentType.Pic ? "send_record_pic_datatemplate" : display.MessageType == ContentType.File ? "send_record_file_datatemplate" : "send_record_datatemplate") as DataTemplate;
                        break;
                    case MsgType.Receive:
                        dataTemplate = element.FindResource(display.MessageType == ContentType.Pic ? "receive_record_pic_datatemplate" : display.MessageType == ContentType.File ? "receive_record_file_datatemplate" : "receive_record_datatemplate") as DataTemplate;
                        break;
                }
            }
            return dataTemplate;
        }
    }
}
