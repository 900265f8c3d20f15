/*
 * Keeps a list of tabs bound to the TabControl. The first, HOME, tab holds the connect form's
 * RedisModel, which starts as localhost and 6379. Connect_Click reads that form and builds a
 * server model through the shared RedisDetailService. It then loads a first page of keys, adds and
 * selects a KEYLIST tab for the server, and starts that tab's dashboard; any failure shows in a
 * message box. On closing, each tab that has a dashboard closes it and asks the service to close
 * that host and port.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Assistant.Models;
using Assistant.ViewModels;
using Assistant.Views;

namespace Assistant
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One service serves every tab, so connections opened in Connect_Click are closed through
        /// it in Window_Closing.
        /// </summary>
        private readonly RedisDetailService _redisDetailService = new RedisDetailService();

        private readonly ObservableCollection<Tab> _tabs = new ObservableCollection<Tab>();

        public MainWindow()
        {
            InitializeComponent();

            _tabs.Add(new Tab
            {
                Type = "HOME",
                Title = "HOME",
                RedisModel = new RedisModel { Host = "localhost", Port = "6379" }
            });
            TabControl.ItemsSource = _tabs;
            TabControl.SelectedIndex = 0;
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            // The form always comes from tab 0, so the HOME tab must stay first in the list.
            var form = _tabs[0].RedisModel;
            try
            {
                // A port that is not a whole number throws FormatException here, which the catch
                // below shows.
                var port = int.Parse(form.Port);
                var redisModel = _redisDetailService.getRedisModel(form.Name, form.Host, port, form.Password);
                var redisDashboard = new RedisDashboard(_redisDetailService, redisModel);
                var keys = new List<RedisKeyModel>();
                // Reads database 0 from cursor 0 with a page size of 100; the returned cursor is
                // not kept, so Keys holds only this first page.
                _redisDetailService.PageKeys(redisModel.Host, port, redisModel.Password, 0, 0, 100, keys);
                // With no name the title is host and port, e.g. "localhost:6379".
                var tab = new Tab
                {
                    Type = "KEYLIST",
                    Title = string.IsNullOrEmpty(redisModel.Name) ? $"{redisModel.Host}:{redisModel.Port}" : redisModel.Name,
                    RedisModel = redisModel,
                    RedisDashboard = redisDashboard,
                    Keys = keys
                };
                _tabs.Add(tab);
                TabControl.SelectedItem = tab;
                // Start runs only after the tab is added and selected; an exception here still
                // leaves the new tab in place.
                redisDashboard.Start();
            }
            catch (Exception ex)
            {
                XMessageBox.Show(ex.Message, this);
            }
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            new SettingDialog { Owner = this }.ShowDialog();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            foreach (var tab in _tabs)
            {
                if (tab.RedisDashboard != null)
                {
                    tab.RedisDashboard.Close();
                    // The stored Port is text, so it is parsed back to a number for Close.
                    _redisDetailService.Close(tab.RedisModel.Host, int.Parse(tab.RedisModel.Port));
                }
            }
        }
    }
}
