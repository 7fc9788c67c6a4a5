using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPBackgroundWorker
    {
        private readonly Guid _uid = Guid.NewGuid();
        private BackgroundWorker _worker;
        private Action<DoWorkEventArgs> _eventWork;
        private Action<RunWorkerCompletedEventArgs> _eventCompleted;
        private Action<ProgressChangedEventArgs> _eventProcessing;
        private string _errorMessage;

        /// <summary>
        /// 실제 인스턴스
        /// </summary>
        public BackgroundWorker Instance
        {
            get { return _worker; }
        }

        /// <summary>
        /// 작업 시 이벤트
        /// </summary>
        public Action<DoWorkEventArgs> DoWork
        {
            get { return _eventWork; }
            set { _eventWork = value; }
        }

        /// <summary>
        /// 작업 완료시 이벤트
        /// </summary>
        public Action<RunWorkerCompletedEventArgs> DoComplete
        {
            get { return _eventCompleted; }
            set { _eventCompleted = value; }
        }

        /// <summary>
        /// 작업 처리중 이벤트
        /// </summary>
        public Action<ProgressChangedEventArgs> DoProcessing
        {
            get { return _eventProcessing; }
            set { _eventProcessing = value; }
        }

        /// <summary>
        /// 고유 번호
        /// </summary>
        public Guid UID
        {
            get { return _uid; }
        }

        /// <summary>
        /// 고유 태그
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 이벤트에서 사용될 변수
        /// </summary>
        public object TagVariant { get; set; }

        /// <summary>
        /// 작업중 오류 메시지
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public VPBackgroundWorker()
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += WorkerDoWork;
            _worker.RunWorkerCompleted += WorkerCompleted;
            _worker.ProgressChanged += WorkerProgressing;
            // Both flags must be set, or ReportProgress and CancelAsync throw
            // InvalidOperationException.
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        ~VPBackgroundWorker()
        {
            if (_worker != null)
            {
                // CancelAsync only sets CancellationPending; running work stops only if the DoWork
                // callback checks it.
                _worker.CancelAsync();
                _worker.Dispose();
                _worker = null;
            }
        }

        /// <summary>
        /// Work 이벤트 전달
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // With no callback set, the run completes at once with nothing done.
            if (_eventWork != null)
            {
                // Runs on a thread-pool thread; an exception thrown here reaches the completion
                // callback as e.Error.
                _eventWork(e);
            }
        }

        /// <summary>
        /// 완료 이벤트 전달
        /// </summary>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_eventCompleted != null)
            {
                // Raised on the synchronization context current when the work was started, such as
                // the UI thread.
                _eventCompleted(e);
            }
        }

        /// <summary>
        /// 작업중 이벤트 전달
        /// </summary>
        private void WorkerProgressing(object sender, ProgressChangedEventArgs e)
        {
            if (_eventProcessing != null)
            {
                _eventProcessing(e);
            }
        }

        /// <summary>
        /// 동작 하기
        /// </summary>
        public void Start()
        {
            // Throws InvalidOperationException if the worker is still busy with a previous run.
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// 동작 하기
        /// </summary>
        /// <param name="owner"></param>
        public void Start(object owner)
        {
            // owner arrives in the DoWork callback as e.Argument.
            _worker.RunWorkerAsync(owner);
        }

        /// <summary>
        /// 동작 취소
        /// </summary>
        public void Cancel()
        {
            _worker.CancelAsync();
        }

        /// <summary>
        /// 동작 취소
        /// </summary>
        public void Cancel(string message)
        {
            // Stored before the cancel request, so the message is already set when completion
            // runs.
            _errorMessage = message;
            _worker.CancelAsync();
        }

        /// <summary>
        /// 동작 취소
        /// </summary>
        public void Cancel(Exception ex)
        {
            // ex must not be null.
            _errorMessage = ex.Message;
            _worker.CancelAsync();
        }
    }
}
