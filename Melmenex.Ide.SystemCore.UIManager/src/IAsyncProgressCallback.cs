using System.Threading.Tasks;

namespace Melmenex.Ide.SystemCore.UIManager
{
    /// <summary>
    /// Progress Bar와 같은 UI 업데이트를 처리하는 Interface
    /// </summary>
    public interface IAsyncProgressCallback
    {
        /// <summary>
        /// 중단 실행 가능 여부를 확인하거나 설정
        /// </summary>
        bool Abortable { get; set; }

        /// <summary>
        /// 중단 실행 여부를 확인
        /// </summary>
        bool Aborting { get; }

        /// <summary>
        /// 다음 작업 단계를 초기화하고 실행
        /// </summary>
        /// <param name="taskName">작업 단계 이름</param>
        /// <param name="totalItems">전체 단위 수</param>
        /// <param name="itemUnit">단위 이름</param>
        Task NextTaskAsync(string taskName, int totalItems = -1, string itemUnit = "");

        /// <summary>
        /// 작업 항목을 실행하고 완료했음을 알림
        /// </summary>
        /// <param name="currentItem">완료된 항목</param>
        Task TaskProgressAsync(string currentItem);

        /// <summary>
        /// 작업 항목을 실행하고 완료했음을 알림
        /// </summary>
        /// <param name="currentItem">완료된 항목 이름</param>
        /// <param name="completedIncrement">완료된 항목 수</param>
        Task TaskProgressAsync(string currentItem, int completedIncrement = 1);

        /// <summary>
        /// 작업 항목을 실행하고 완료했음을 알림
        /// </summary>
        /// <param name="currentItem">완료된 항목 이름</param>
        /// <param name="completedAbsolute">완료된 항목 수</param>
        Task TaskProgressAbsoluteAsync(string currentItem, int completedAbsolute);

        /// <summary>
        /// 완료 후 Progress Dialog를 닫음
        /// </summary>
        Task FinishAsync();
    }
}
