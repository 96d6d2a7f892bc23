/*
 * Picks the list-item template for a chat message from its direction and content type, looking the
 * template up by resource key from the item container.
 */
using CYSAVEX.Model;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.UserControl
{
    public class MsgList_DataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            MsgModel display = (MsgModel)item;
            DataTemplate dataTemplate = null;

            if (display != null)
            {
                // Send and Receive each pick a picture, file or text template; for example, a
                // received file gets "receive_file_datatemplate". Robot messages always use
                // "robot_datatemplate" whatever their content type, and any other MsgType returns
                // null.
                switch (display.MsgType)
                {
                    case MsgType.Send:
                        // FindResource searches the container's resources and then its ancestors',
                        // and throws when the key is not found.
                        dataTemplate = element.FindResource(display.ContentType == ContentType.Pic ? "send_pic_datatemplate" : display.ContentType == ContentType.File ? "send_file_datatemplate" : "send_datatemplate") as DataTemplate;
                        break;
                    case MsgType.Receive:
                        dataTemplate = element.FindResource(display.ContentType == ContentType.Pic ? "receive_pic_datatemplate" : display.ContentType == ContentType.File ? "receive_file_datatemplate" : "receive_datatemplate") as DataTemplate;
                        break;
                    case MsgType.Robot:
                        dataTemplate = element.FindResource("robot_datatemplate") as DataTemplate;
                        break;
                }
            }
            return dataTemplate;
        }
    }
}
