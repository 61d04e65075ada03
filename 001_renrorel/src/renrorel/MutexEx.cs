/*
 * Wraps a named system mutex that lets callers under different user accounts share it, and
 * switches the calling thread's culture to en-US for as long as the mutex is held. The constructor
 * creates the mutex with an explicit access list, or opens the existing one when creation is
 * refused. WaitOne and ReleaseMutex must be called in matching pairs: each WaitOne pushes the
 * thread's current culture onto a list and each ReleaseMutex pops the last one back. Every method
 * catches any exception and passes its message to LANDETROLog.LogError rather than rethrowing it.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;


namespace renrorel
{
    class MutexEx
    {
        #region"回数、日本語サポートはUIクラスのスコープのためメンバに設定"
        /// <summary>
        /// Stack of cultures saved by WaitOne, most recent last. Nested calls nest: two WaitOne
        /// calls push cultures A then B, and the next two ReleaseMutex calls restore B, then A.
        /// </summary>
        List<CultureInfo> m_defCIs;
        private Mutex m_Mutex;
        #endregion

        #region "コンストラクタ"
        
        //Mutexの生成
        public MutexEx(string mutexName)
        {
            try
            {
                 // S-1-1-0 is the well-known SID for Everyone, so both rules below apply to every
                 // account.
                 SecurityIdentifier SecIdWorld = new SecurityIdentifier("S-1-1-0");
                 MutexSecurity MutexSec = new MutexSecurity();
                 MutexAccessRule AccessRule;

                 // 読み取りと権限情報のルールを登録する
                 AccessRule = new MutexAccessRule(SecIdWorld, MutexRights.ChangePermissions|MutexRights.ReadPermissions, AccessControlType.Deny);
                 // The deny rule stops any account from reading or changing the mutex's
                 // permissions.
                 MutexSec.AddAccessRule(AccessRule);

                 // Mutex取得・開放のルールを登録する
                 AccessRule = new MutexAccessRule(SecIdWorld, MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow);
                 // The allow rule grants waiting on and releasing the mutex, which is all WaitOne
                 // and ReleaseMutex need.
                 MutexSec.AddAccessRule(AccessRule);

                // Set up Mutex Security permissions.  This allows normal user access to the 
                // the Mutex, and is required for when user accounts switch

                bool bVal;                          // 初期化に成功したか否かを結果変数に格納 
                m_defCIs = new List<CultureInfo>();
                try
                {
                    // initiallyOwned is false, so the caller owns nothing until WaitOne; bVal
                    // receives whether the mutex was newly created and is not read afterwards.
                    m_Mutex = new Mutex(false, mutexName, out  bVal, MutexSec);
                }
                catch (UnauthorizedAccessException)
                {
                    // 既存のMutexを取得・開放の権限で開く
                    m_Mutex = Mutex.OpenExisting(mutexName, MutexRights.Synchronize | MutexRights.Modify);
                }
            }
            catch (Exception ex)
            {
                // If this catch is reached, m_Mutex may never have been assigned; later WaitOne
                // calls then throw inside their own try and are only logged.
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
        #endregion

        #region "言語対応処理に対応する関数"

        //インスタンスが行っている処理が完了するまで待機
        public void WaitOne() 
        {
            try
            { 
            try
            {
                // Blocks with no timeout until the mutex is free; a thread that already owns it
                // re-enters at once.
                m_Mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // 放棄されたMutexでも所有権は取得済み
            }
            
            // Pushed only after ownership is gained, so a failed wait leaves the stack unchanged.
            // The replacement en-US culture applies only to the current thread.
            m_defCIs.Add(Thread.CurrentThread.CurrentCulture); // Push current culture
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }

        //取得したMutexを解放する
        public void ReleaseMutex()
        {
            try
            {
                // Restore the culture
                Thread.CurrentThread.CurrentCulture = m_defCIs[m_defCIs.Count - 1]; // Pop culture
                // The culture is popped before releasing. On an empty stack the index -1 throws,
                // the catch logs it, and the mutex is not released.
                m_defCIs.RemoveAt(m_defCIs.Count - 1);

                // Release the Mutex
                m_Mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
        #endregion

    }

}
