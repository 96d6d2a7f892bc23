/*
 * Wraps one TCPNetty connection as an IMsg message service. InitMsgService creates the handler and
 * routes its notification and quit callbacks here. Register stores the id that Bind, Quit,
 * AsyncQuit and Retry later reuse. SendMsg and NotificationFunc encrypt and decrypt
 * SendJsonContent around JSON serialization. The handler, parameters and id are static, so every
 * instance shares one connection and the last InitMsgService or Register call wins. Each method
 * catches its exceptions and logs them instead of throwing.
 */
using CYSAVEX.Common;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.Msg;
using CYSAVEX.TCPNetty.SDK;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYSAVEX.MelvoTor.MsgModule
{
    /// <summary>
    /// 管家婆云服务消息类
    /// </summary>
    public sealed class Gy_Msg : IMsg
    {
        /// <summary>
        /// 通信句柄
        /// </summary>
        private static ITCPNettyHandler handler;
        /// <summary>
        /// 配置参数
        /// </summary>
        private static Mibenia_MsgParam Param;
        /// <summary>
        /// Id from the last Register call made while a handler existed; Bind, Quit, AsyncQuit and
        /// Retry all act on it, and it is null until then.
        /// </summary>
        private static string RegisterId;

        /// <summary>
        /// 初始化消息服务保活
        /// </summary>
        /// <param name="param"></param>
        public void InitMsgService(MsgBaseParam param)
        {
            try
            {
                // A null param becomes a default Mibenia_MsgParam; a param of another MsgBaseParam
                // type makes Param null, the next line throws, and the error is only logged.
                Param = (param ?? new Mibenia_MsgParam()) as Mibenia_MsgParam;
                handler = TCPNettyFactory.CreateNettyHandler(Param.MsgHost, Param.MsgPort);
                handler.OnNotification = new Action<string, string>(NotificationFunc);
                handler.OnQuit = new Action<string>(QuitFunc);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "管家婆云消息服务初始化失败");
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool Register(string uid)
        {
            try
            {
                if (handler != null)
                {
                    // Stored before the server call, so the id is kept even when registration
                    // fails and later Bind or Quit calls still use it.
                    RegisterId = uid;
                    string retStr = handler.Register(uid);
                    // A reply containing "tcp error" is thrown, logged below and turned into
                    // false; any other reply counts as success.
                    if (retStr.IndexOf("tcp error") > -1)
                        throw new Exception(retStr);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "管家婆云消息服务注册失败");
                return false;
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="uid"></param>
        public void Bind(string uid)
        {
            // Runs on the task pool, so the caller gets no result; a missing registration shows
            // only in the log.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(RegisterId))
                        throw new Exception("请先注册后再进行绑定");

                    if (handler != null)
                       handler.Bind(RegisterId, uid);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "管家婆云消息服务绑定两个用户ID到一个会话中失败");
                }
            });
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Quit()
        {
            try
            {
                if (handler != null)
                    handler.Quit(RegisterId);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "管家婆云消息服务注销失败");
            }
        }

        /// <summary>
        /// 异步注销
        /// </summary>
        public void AsyncQuit()
        {
            // Same call as Quit, but the caller does not wait and failures appear only in the log.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (handler != null)
                        handler.Quit(RegisterId);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "管家婆云消息服务注销失败");
                }
            });
        }

        /// <summary>
        /// 断线重试
        /// </summary>
        public void Retry()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //先注销
                    if (handler != null)
                    {
                        // Logging out first lets the same RegisterId register again on the
                        // existing handler; Register logs a "tcp error" answer.
                        handler.Quit(RegisterId);
                        Register(RegisterId);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "管家婆云消息服务转接失败");
                }
            });
        }

        /// <summary>
        /// 发送文本消息
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="msgmodel">发送标准消息模型</param>
        public void SendMsg(string uid, MsgStandardModel msgmodel)
        {
            // msgmodel is changed in place, so after the task runs the caller's object holds the
            // encrypted SendJsonContent.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //判断是否需要加密
                    if (msgmodel !=null && !string.IsNullOrWhiteSpace(msgmodel.SendJsonContent))
                    {
                        // If encryption throws, the error is swallowed and the plain text is sent
                        // as is.
                        try
                        {
                            msgmodel.SendJsonContent = DEncrypt.Encrypt(msgmodel.SendJsonContent);
                        }
                        catch { }
                    }

                    //发送消息
                    string json = CommonTools.SerializeObjectJsonTo(msgmodel);
                    // Without a handler from InitMsgService the message is dropped and nothing is
                    // logged.
                    if (handler != null)
                       handler.SendMessage(uid, json);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "管家婆云消息服务发送内容失败");
                }
            });
        }

        /// <summary>
        /// 获取在线列表
        /// </summary>
        /// <returns></returns>
        public IList<string> GetOnlineList()
        {
            try
            {
                // Before InitMsgService has created a handler this throws; the error is logged and
                // null, not an empty list, is returned.
                return handler.OnlineList();
            }
            catch(Exception ex)
            {
                LogHelper.WriteParmLog(ex, "管家婆云消息服务获取在线列表失败");
                return null;
            }
        }

        /// <summary>
        /// 收到通知处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="context"></param>
        private void NotificationFunc(object sender, string context)
        {
            try
            {
                // Every incoming text is parsed as a MsgStandardModel; a null result is dropped
                // silently, a parse exception is logged below.
                var model = CommonTools.DeserializeJsonToObject<MsgStandardModel>(context);
                if (model == null)
                    return;
                
                //解密
                if (!string.IsNullOrWhiteSpace(model.SendJsonContent))
                {
                    // A decryption failure is logged, but processing goes on with the
                    // still-encrypted content, so the event handler may receive it.
                    try
                    {
                        model.SendJsonContent = DEncrypt.Decrypt(model.SendJsonContent);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteParmLog(ex, "管家婆云消息服务接收通知处理失败");
                    }
                }

                // Heartbeat checks are answered here and never reach ES_MSG_NOTIFICATION; every
                // other type is raised to it.
                if(model.NotifyType== NotifyMsgType.ApiCheckHeartbeat)
                {
                    //返回心跳包
                    MsgStandardModel retMsgModel = new MsgStandardModel();
                    retMsgModel.NotifyType = NotifyMsgType.ApiHeartbeatResponse;
                    // Swapping sender and receiver addresses the reply to whoever asked; it has no
                    // content and so goes out unencrypted.
                    retMsgModel.Sender = model.Receiver;
                    retMsgModel.Receiver = model.Sender;
                    string json = CommonTools.SerializeObjectJsonTo(retMsgModel);
                    if (handler != null)
                       handler.SendMessage(retMsgModel.Receiver, json);
                }
                else
                   Param.ES_MSG_NOTIFICATION.Invoke(sender, new NotifyEventArgs(model));
            }
            catch (Exception ex)
            {
                // Also catches the exception from Invoke when no ES_MSG_NOTIFICATION handler was
                // set, so each notification is then only logged.
                LogHelper.WriteParmLog(ex, "管家婆云消息服务接收通知处理失败");
            }
        }

        /// <summary>
        /// 收到强制下线处理函数
        /// </summary>
        /// <param name="sender"></param>
        private void QuitFunc(object sender)
        {
            try
            {
                // With no ES_MSG_QUIT handler set this throws, and the forced logout is only
                // logged.
                Param.ES_MSG_QUIT.Invoke(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "管家婆云消息服务接收掉线通知处理失败");
            }
        }
    }
}
