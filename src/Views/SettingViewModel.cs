/*
 * Backs the activation settings window: the user enters an activation token, and ActivateCommand
 * checks it locally and registers it with the server off the UI thread. The command shows the
 * loading indicator, disables the button and starts the BackgroundWorker. The worker's DoWork
 * handler verifies the token's HMAC-SHA256 signature and decodes its payload into a User. It then
 * sends the token and the motherboard serial number to the activation URL and turns the numeric
 * reply into a message. Both the normal path and the exception path end by hiding the indicator
 * and re-enabling the button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Assistant.Commands;
using Assistant.Dto;
using Assistant.Properties;
using Assistant.Utils;

namespace Assistant.Views
{
    public sealed class SettingViewModel : INotifyPropertyChanged
    {
        private readonly Window _window;

        private string _token;
        private string _email;

        /// <summary>
        /// Starts collapsed, so the indicator stays hidden until an activation run begins.
        /// </summary>
        private Visibility _loading = Visibility.Collapsed;

        private ICommand _activateCommand;

        /// <summary>
        /// Created once per view model, and its only DoWork handler is attached in the constructor,
        /// so one worker carries every activation run.
        /// </summary>
        private readonly BackgroundWorker _bgActivateBackgroundWorker;

        public SettingViewModel(Window window)
        {
            _window = window;            

            _bgActivateBackgroundWorker = 
                new BackgroundWorker
                {
                    WorkerSupportsCancellation = true
                };

            _bgActivateBackgroundWorker.DoWork += bgActivateBackgroundWorker_DoWork;    
        }

        public string Token
        {
            get => _token;
            set
            {
                _token = value;
                OnPropertyChanged();
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true so the button can be used before any run has happened.
        /// </summary>
        private bool _activateButtonEnabled = true;
        public bool ActivateButtonEnabled
        {
            get => _activateButtonEnabled;
            set
            {
                _activateButtonEnabled = value;
                OnPropertyChanged();
            }
        }

        public Visibility Loading
        {
            get => _loading;
            set
            {
                _loading = value;
                OnPropertyChanged();
            }
        }

        #region Commands

        public ICommand ActivateCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding gets the same
                // instance.
                return _activateCommand
                       ?? (_activateCommand = new Command(
                               () =>
                               {
                                   // An empty token is rejected on the UI thread before the
                                   // indicator or the worker is touched; this message has no owner
                                   // window.
                                   if (string.IsNullOrEmpty(Token))
                                   {
                                       XMessageBox.Show("请输入激活码");
                                       return;
                                   }

                                   // DoWork resets both values when it finishes.
                                   Loading = Visibility.Visible;
                                   ActivateButtonEnabled = false;

                                   // While a run is still in progress, the first line only
                                   // requests cancellation and the worker stays busy, so the
                                   // second line starts nothing; when idle, the first line is
                                   // skipped and a new run starts.
                                   if (_bgActivateBackgroundWorker.IsBusy) _bgActivateBackgroundWorker.CancelAsync();
                                   if (!_bgActivateBackgroundWorker.IsBusy) _bgActivateBackgroundWorker.RunWorkerAsync();
                               }));
            }
        }

        /// <summary>
        /// Runs on a worker thread and reads Token as it is at that moment; XMessageBox marshals
        /// each message to the UI dispatcher.
        /// </summary>
        private void bgActivateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Token))
                {
                    // Null here means a malformed token or a signature mismatch, and both show the
                    // generic failure.
                    var user = CheckJwtToken(Token);
                    if (user != null)
                    {
                        var motherBoardSerialNumber = SystemIdentity.GetMotherBoardSerialNumber();
                        // If no serial number is found, no request is sent and no message appears;
                        // control goes straight to the reset at the end.
                        if (!string.IsNullOrEmpty(motherBoardSerialNumber))
                        {
                            // Token and serial number are inserted into the query string as they
                            // are.
                            var url = $"http://{App.HOST}/activate/activateApp?token={Token}&id={motherBoardSerialNumber}";
                            // The reply must be integer text; a null from Get or any non-numeric
                            // body makes int.Parse throw, which the catch reports with the
                            // exception message.
                            var res = int.Parse(Get(url));
                            if (res == 0)
                            {
                                // Only reply 0 stores the decoded user, as JSON, in the
                                // application settings; Save persists it.
                                Settings.Default.User = JsonSerializer.Serialize(user);
                                Settings.Default.Save();
                                XMessageBox.Show("激活成功", _window);
                            }
                            else if (res == 1)
                            {
                                XMessageBox.Show("激活失败，该激活码已经在另一台设备上使用过", _window);
                            }
                            else
                            {
                                XMessageBox.Show("激活失败", _window);
                            }
                        }
                    }
                    else
                    {
                        XMessageBox.Show("激活失败", _window);
                    }
                }
                else
                {
                    XMessageBox.Show("激活失败", _window);
                }
            }
            catch (Exception e1)
            {
                // One handler covers network, parsing, decoding and settings errors alike.
                Console.WriteLine(e1);
                XMessageBox.Show("激活失败，" + e1.Message, _window);
            }

            // Reached after success, failure or a caught exception.
            Loading = Visibility.Collapsed;
            ActivateButtonEnabled = true;
        }

        /// <summary>
        /// 验证jwt
        /// <p>
        /// 步骤一：校验就是将Jwt令牌中的Header和Payload部分重新进行Base64编码得到的字符串(Encoded Header + '.' + Encoded Payload)，
        /// 使用Header中声明的密钥经过签名算法得到的与Jwt令牌中的Signature相同的哈希签名，则校验成功(也就是验证签名)
        /// <p>
        /// 步骤二：解密Jwt令牌中的Payload获取用户信息
        /// </summary>
        /// <param name="token">jwt token</param>
        /// <returns>User or null</returns>
        private static User CheckJwtToken(string token)
        {
            // The token must have exactly three dot-separated parts, header.payload.signature; any
            // other shape returns null before any hashing.
            var array = token.Split('.');
            if (array.Length != 3) return null;

            var header = array[0];
            var payload = array[1];
            var signature = array[2];

            var secret = header + '.' + payload;
            // Signs the still-encoded text "header.payload" with the shared key.
            var sign = HmacSHA256(secret, SettingDialog.JWT_SECRET_KEY); // secret 签名哈希

            // The signature part must equal the lowercase hex digest, ignoring case; for the
            // 32-byte hash that is 64 hex characters.
            if (signature.ToLower().Equals(sign.ToLower()))
            {
                // Maps the URL-safe alphabet back to standard Base64 so Convert.FromBase64String
                // accepts it.
                header = array[0].Replace('-', '+').Replace('_', '/');
                payload = array[1].Replace('-', '+').Replace('_', '/');
                // Pads to a multiple of four: length 10 gives (4 - 10 % 4) % 4 = 2, so two '='
                // signs and length 12; length 8 gives (4 - 0) % 4 = 0, so no padding.
                header = header.PadRight(header.Length + (4 - header.Length % 4) % 4, '=');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');

                var headerJson = DecodeBase64(header);
                // Invalid Base64 or JSON throws here, and DoWork's catch reports it.
                var payloadJson = DecodeBase64(payload);

                var user = JsonSerializer.Deserialize<User>(payloadJson);
                return user;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Turns UTF-8 bytes into standard Base64, the reverse of DecodeBase64, with no URL-safe
        /// substitution and no padding removal.
        /// </summary>
        public static string EncodeBase64(string code)
        {
            const string charset = "utf-8";
            var bytes = Encoding.GetEncoding(charset).GetBytes(code);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Expects standard, padded Base64; other input makes FromBase64String throw a
        /// FormatException.
        /// </summary>
        private static string DecodeBase64(string code)
        {
            const string charset = "utf-8";
            var bytes = Convert.FromBase64String(code);
            return Encoding.GetEncoding(charset).GetString(bytes);
        }

        /// <summary>
        /// HMAC-SHA256 算法
        /// </summary>
        /// <param name="secret">加密密文</param>
        /// <param name="signKey">签名密钥</param>
        private static string HmacSHA256(string secret, string signKey)
        {
            var signRet = string.Empty;
            // The key is the UTF-8 bytes of signKey and the message is the UTF-8 bytes of secret;
            // the hash is 32 bytes.
            using (var mac = new HMACSHA256(Encoding.UTF8.GetBytes(signKey)))
            {
                var hash = mac.ComputeHash(Encoding.UTF8.GetBytes(secret));
                signRet = ToHexString(hash);
            }
            return signRet;
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte, so the bytes 0x0A and 0xFF become "0aff"; a
        /// null collection gives an empty string.
        /// </summary>
        private static string ToHexString(IReadOnlyCollection<byte> bytes)
        {
            var sbuilder = string.Empty;
            if (bytes != null)
            {
                var stringBuilder = new StringBuilder();
                foreach (var b in bytes)
                {
                    stringBuilder.AppendFormat("{0:x2}", b);
                }

                sbuilder = stringBuilder.ToString();
            }

            return sbuilder;
        }

        /// <summary>
        /// Sends a synchronous GET and returns the body decoded as UTF-8 for status 200; any other
        /// status closes the response and returns null.
        /// </summary>
        public static string Get(string uri)
        {
            var request = (HttpWebRequest)WebRequest.Create(string.Format(uri));
            var response = (HttpWebResponse)request.GetResponse();
            if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
            {
                var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var str = sr.ReadToEnd();
                sr.Close();
                return str;
            }
            else
            {
                response.Close();
                return null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so each setter calls this without
        /// arguments.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
