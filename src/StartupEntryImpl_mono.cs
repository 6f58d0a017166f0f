    /*
     * Game startup entry point. onAwake sets ambient light, hides the cursor and caches the AUI
     * stage, and with nine or more arguments starts a background thread that ends the app when the
     * host's mutex is freed. getStartupParam names the concrete splash, connection, debug window
     * and GUI manager types. configFileLoaded initialises the managers from XML, read from the
     * asset bundle or from raw files. startGame finds this process's window, subscribes to game
     * info and starts background music. When the initial scene arrives, the handler rebuilds the
     * scene, removes the splash and tells the host resources are loaded. Update drives the AUI
     * stage, local player sync and ForestPartyManager.
     */
    using UnityEngine;
    using System;
    using System.Collections;
	using System.Collections.Generic;
    using System.Threading;
    //声明for NGUI
    public class StartupEntryImpl_mono : StartupEntryBase_mono,IGameInfoSubscriber
    {
        public Font dynamicFont;

        private AUIStage m_auiStage;
        private PrefabedScene m_prefabScene = new PrefabedScene();

        #region override
        protected override void onAwake()
        {
            RenderSettings.ambientLight = new Color(0.32156864f, 0.32156864f, 0.32156864f, 1f);
            Screen.showCursor = false;

            base.onAwake();

            m_auiStage = AUIStage.instance;
            GameKernalObjects.dynamicTextStyle = new GUIStyle() { font = dynamicFont };

            //获取宿主进程ID
            string[] commands = Environment.GetCommandLineArgs();
            // Without argument 8 there is no parent mutex name, so no watcher thread is started.
            // The rest of onAwake has already run.
            if (commands.Length < 9)
            {
                return;
            }

            string parentMutex = commands[8];
            Thread parentLifeDetectThread = new Thread(new ParameterizedThreadStart(parentLifeDetectFunc));
            // A background thread does not keep the process alive when the game exits.
            parentLifeDetectThread.IsBackground = true;
            parentLifeDetectThread.Start(parentMutex);
        }

        protected override void Update()
        {
            base.Update();
            m_auiStage.update(Time.deltaTime);

            PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
            if (localPlayer != null)
            {
                // Runs every frame, but only while a local player exists.
                localPlayer.syncDataToServer(GameKernalObjects.remoteConnection);
            }

            ForestPartyManager.instance.Update();
        }

        private void LateUpdate()
        {
            IdleAudioManager.instance.Update();
        }

        protected override void OnGUI()
        {
            base.OnGUI();
            m_auiStage.render(0, 0);

        }

        private void OnDestroy()
        {
            PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
            if (localPlayer == null)
            {
                Debug.LogWarning("OnDestroy player == null");
                return;
            }
            // Tips config is saved only when a local player exists. Otherwise only a warning is
            // logged.
            TipsConfig.instance.WriteCfg(localPlayer.userData);
        }

        protected override bool couldSplashViewRemoved()
        {
            // The splash may only go away after the initial scene has been received.
            return GameStatics.instance.sceneRecieved;
        }

        /// <summary>
        /// 获取启动参数
        /// </summary>
        /// <returns>应当重载以指定具体的启动参数</returns>
        protected override StartupParam getStartupParam()
        {
            StartupParam param = new StartupParam();

            param.splashViewType = typeof(SplashViewImpl_mono);
            param.gameConnectionType = typeof(GameConnectionImpl);
            param.debugWindowType = typeof(DebugWindowImpl_mono);
            param.guiMgrType = typeof(GUIManagerImpl_mono);

            return param;
        }

        protected override void splashViewRemoved()
        {
            base.splashViewRemoved();

            GameStatics.instance.gameInitFinsh = true;
        }

        #region 配置文件加载
        public override void configFileLoaded(AssetBundle assetBundle)
        {
            base.configFileLoaded(assetBundle);
            // Both branches load the same set of configs, from the bundle when packed or from
            // project files otherwise. LevelConstraint takes two documents, the constraints and
            // the exp table.
            if (Com.USE_PACK)
            {
                BulletManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "bulletConfig"));
                MonsterManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "monsterConfig"));
                LevelConstraint.instance.initliaze(
                    XMLUtil.getXMLFromAssetBundle(assetBundle, "levelConstraint"),
                    XMLUtil.getXMLFromAssetBundle(assetBundle, "levelExp"));
                BagSyntheManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "BagSynthe"));
                BagLuckyDrawManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "BagLuckyDraw"));
                WordFilter.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "wordFilter"));

                //森林派对
                FpMonsterManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, "FpmonsterConfig"));
            }
            else
            {
                BulletManager.instance.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/bulletConfig.bytes"));
                MonsterManager.instance.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/monsterConfig.bytes"));
                LevelConstraint.instance.initliaze(
                    XMLUtil.getXMLFromFile("Assets/RawAssets/Config/levelConstraint.bytes"),
                    XMLUtil.getXMLFromFile("Assets/RawAssets/Config/levelExp.bytes"));
                BagSyntheManager.instance.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/BagSynthe.bytes"));
                BagLuckyDrawManager.instance.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/BagLuckyDraw.bytes"));
                WordFilter.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/wordFilter.bytes"));

                //森林派对
                FpMonsterManager.instance.initialize(XMLUtil.getXMLFromFile("Assets/RawAssets/Config/FpMonsterConfig.bytes"));
            }
        }
        #endregion

        #region startGame
        //在配置文件加载完成后启动游戏
        protected override void startGame()
        {
            base.startGame();
            //单机版可以在此直接开始游戏
            //for NGUI
            if (Com.isStandaloneEnabled)
            {
                detachSplashView(true);
                m_prefabScene.rebuild();
            }


            // getWindowHandle is called for each top-level window with this process id and returns
            // false on a match, which stops enumeration. A true result therefore means no window
            // of this process was found.
            bool flag = DllWrapper.EnumWindows(new DllWrapper.WNDENUMPROC(this.getWindowHandle), (UInt32)System.Diagnostics.Process.GetCurrentProcess().Id);
            if (flag == true)
            {
                Debug.LogError("Fatal error: Failed to get standalone player window handle!!!");
            }

            GameStatics.instance.addGameInfoSubscriber(this);

            AudioManager.instance.PlayAudio("gamebgm.ogg", 0f, true, 0f, true);
        }

        //类似回调
        //通过句柄获取窗口句柄
        private bool getWindowHandle(IntPtr hwnd, UInt32 lparam)
        {
            UInt32 desiredProcessId = lparam;
            UInt32 currenProcessId = 0;

            DllWrapper.GetWindowThreadProcessId(hwnd, out currenProcessId);

            if (currenProcessId == desiredProcessId)
            {
                //主窗口值会写到这个值
                DllWrapper.currentWindowHandle = hwnd;
                // Stores the matched window and returns false to stop EnumWindows.
                return false;
            }

            return true;
        }

        #endregion

        #region for NGUI

        /// <summary>
        /// Loads the font prefab and reads its UIFont on every get.
        /// </summary>
        protected override UIFont globalUIFont
        {
            get
            {
                GameObject fontObj = PrefabManager.instance.getPrefab(PrefabManager.GLOBAL_FONT);
                return fontObj.GetComponent<UIFont>();
            }
        }

        #endregion

        #region IGameInfoSubscriber 成员

        public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
        {
            if (typCode == GameInfoChangeTypeCode.InitSceneRecieved)
            {
                // Unsubscribes first so this setup runs only once, on the first InitSceneRecieved.
                GameStatics.instance.removeGameInfoSubscriber(this);

				m_prefabScene.rebuild();
				detachSplashView(false);
                UnityEngine.Debug.Log("res loaded");

                IPCPackageWritter writter = new IPCPackageWritter(GameMessageGrpID.VIEW_GAME, GameMessageID.GAME_INIT_RES_LOADED);
                // Tells the host that resources are loaded through the remote connection.
                GameKernalObjects.remoteConnection.sendRemotePackage(writter);
            }
        }

        #endregion

        /// <summary>
        /// 父进程生命周期探测函数
        /// </summary>
        /// <param name="obj"></param>
        private void parentLifeDetectFunc(System.Object obj)
        {
            string mutexName = (string)obj;
            // The host holds this named mutex, so WaitOne blocks until the host releases it or
            // exits. An AbandonedMutexException still grants ownership, so both paths go on to
            // release the mutex and terminate the app.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, mutexName);
            try
            {
                mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The host exited without releasing; ownership has still been acquired.
            }
            //父进程监视管道被关闭
            mutex.ReleaseMutex();

            ternimateApp();
        }

        //测试确认游戏进入DESKTOP后，如果有玩家在，恢复补炮
        private IEnumerator waitInitDesktopFinished(float time)
        {
            // After the delay, the desktop-init flag is cleared before the pullar is restarted.
            yield return new WaitForSeconds(time);
            Com.IS_INIT_DESKTOP = false;

            //补炮
            GameKernalObjects.s_pullpar.RestartPullar();
        }


        #endregion
    }
