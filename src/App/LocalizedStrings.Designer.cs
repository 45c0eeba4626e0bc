namespace App
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal static class LocalizedStrings
    {
        private static readonly bool isChineseUI = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID == 2052;

        public static string LocalizedString01
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Always use this app to open the file , ";
                }

                return "记住我的选择并使用该应用打开文件 , ";
            }
        }

        public static string LocalizedString02
        {
            get
            {
                if (!isChineseUI)
                {
                    return "<p><i>Save your installation package to begin your happily sync experience.</i></p>";
                }

                return "<p><i>保存好您的安装包，以开始愉快的同步体验。</i></p>";
            }
        }

        public static string LocalizedString03
        {
            get
            {
                if (!isChineseUI)
                {
                    return "<p>To enjoy the latest service and functions, we recommend you to install the newest Renlenia version.</p><p><a>Visit Renlenia Official Website</a> to get the newest version and install.</p>";
                }

                return "<p>为了享受最新的服务和功能，推荐您安装最新的坚果云版本。</p><p><a>访问坚果云官网</a>，获取最新版本并安装。</p>";
            }
        }

        public static string LocalizedString04
        {
            get
            {
                if (!isChineseUI)
                {
                    return "{0} can only be reinstalled by the installer. The installation package MSI will be automatically deleted. And run the EXE installation package supported by the current operating system.";
                }

                return "{0} 只能通过安装程序重新安装,MSI 安装包将自动删除,并运行 EXE 安装包中操作系统所支持的版本";
            }
        }

        public static string LocalizedString05
        {
            get
            {
                if (!isChineseUI)
                {
                    return "TortoiseOverlays.10.1.4.43289.1-x86.Hotfix patch fails. Please rerun the setup program to fix the problem.";
                }

                return "TortoiseOverlays.10.1.4.43289.1-x86 补丁修复失败，请重新运行安装程序以修复此问题";
            }
        }

        public static string LocalizedString06
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Please install {0} first, and then install Renlenia again.";
                }

                return "您需要先安装 {0}，才能继续安装坚果云。";
            }
        }

        public static string LocalizedString07
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Your system isn’t install {0} hotfix patch: ";
                }

                return "您的系统没有安装 {0} 修复补丁:";
            }
        }

        public static string LocalizedString08
        {
            get
            {
                if (!isChineseUI)
                {
                    return "You can choose to install the component automatically and continue, or exit the installation and manually install the required component, because iCloud is a prerequisite.";
                }

                return "由于坚果云所依赖的 iCloud 组件尚未安装，您可以选择自动安装组件并继续, 或退出安装并手动安装所需组件";
            }
        }

        public static string LocalizedString09
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Since the MSI installation package is installed, the installer will automatically exit.";
                }

                return "由于 MSI 安装包已完成安装，所以安装程序会自动退出";
            }
        }

        public static string LocalizedString10
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Since the MSI installation package is installed, the installer will automatically exit.";
                }

                return "检测到销邦创想提供的安装包，&lt;br/&gt;由于此安装包为旧版本，直接安装可能会导致安装失败，验证码处理失败等问题产生.";
            }
        }

        public static string LocalizedString11
        {
            get
            {
                if (!isChineseUI)
                {
                    return "{0}";
                }

                return "发现另一个不兼容的客户端，它会与当前客户端发生冲突";
            }
        }

        public static string LocalizedString12
        {
            get
            {
                if (!isChineseUI)
                {
                    return "The patch of the current operation system : \n no installed {0}.";
                }

                return "当前操作系统的补丁安装情况:\n 未安装{0}";
            }
        }

        public static string NetworkingRequired
        {
            get
            {
                if (!isChineseUI)
                {
                    return "Networking is required to complete the initial startup.";
                }

                return "首次启动需要联网完成初始化操作";
            }
        }

        public static string LocalizedString14
        {
            get
            {
                if (!isChineseUI)
                {
                    return "<span><h3>Has the account upgrade been completed?</h3>\r\nYou have updated or installed the latest version of Renlenia and you may need to upgrade your existing account.\r\n<p>Complete account upgrade for faster synchronization.</p>\r\nIf you have not completed your account upgrade, you can<input onmouseout=\"this.style.color=\'#fff\';  this.style.borderColor= \'#999\';\" onmouseover=\"this.style.color=\'#0E85E3\';  this.style.borderColor= \'#0E85E3\';\" ordnung_data=\"upgrade_account\" style=\"border: 1px solid #999; background: #fff; border-radius: 3px;  color: #999; height: 24px; line-height: 24px; margin: 0 .3em; padding: 0 10px;  cursor: pointer;\" type=\"button\" value=\"Manual upgrade account\" />\r\n</span>";
                }

                return "<span><h3>是否完成账户升级</h3>\r\n您更新或安装了坚果云的最新版本，可能需要升级现有账户\r\n<p>完成账户升级，可享受更高速的同步</p>\r\n如果您还未完成账户升级，您可以<input onmouseout=\"this.style.color=\'#fff\';  this.style.borderColor= \'#999\';\" onmouseover=\"this.style.color=\'#0E85E3\';  this.style.borderColor= \'#0E85E3\';\" ordnung_data=\"upgrade_account\" style=\"border: 1px solid #999; background: #fff; border-radius: 3px;  color: #999; height: 24px; line-height: 24px; margin: 0 .3em; padding: 0 10px;  cursor: pointer;\" type=\"button\" value=\"手动升级账户\" />\r\n</span> ";
            }
        }

        public static string LocalizedString15
        {
            get
            {
                if (!isChineseUI)
                {
                    return "2020-02-09 18:42:26";
                }

                return "2020-02-09 18:42:26";
            }
        }

        public static string LocalizedString16
        {
            get
            {
                if (!isChineseUI)
                {
                    return "a";
                }

                return "a";
            }
        }

        public static string LocalizedString17
        {
            get
            {
                if (!isChineseUI)
                {
                    return "a_a";
                }

                return "a_a";
            }
        }

        public static string LocalizedString18
        {
            get
            {
                if (!isChineseUI)
                {
                    return "a_a_b";
                }

                return "a_a_b";
            }
        }

        public static string LocalizedString19
        {
            get
            {
                if (!isChineseUI)
                {
                    return "If you have forgotten the original password, it can be reset on the previous product official website.";
                }

                return "如果您忘记了原有密码，可在前一个产品官网进行重置";
            }
        }
    }
}
