// Stand-in for the Windows service control manager (System.ServiceProcess.ServiceController), whose
// GetServices Mono does not implement; compiled into the program only where the OS is not Windows.
// Its services are the lines "name status" of services.txt beside the program (none when it is
// missing); Start and Stop rewrite that file, and ExecuteCommand records to services.commands.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    /// <summary>
    /// 서비스 관리자 대신: services.txt 의 서비스 목록
    /// </summary>
    public class ServiceController
    {
        private static readonly string FILENAME = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services.txt");
        private static readonly string COMMANDFILE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services.commands.log");

        private ServiceController(string serviceName, ServiceControllerStatus status)
        {
            ServiceName = serviceName;
            Status = status;
        }

        public string ServiceName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        /// <summary>
        /// 등록된 서비스 목록 (파일이 없으면 없음)
        /// </summary>
        public static ServiceController[] GetServices()
        {
            List<ServiceController> list = new List<ServiceController>();
            if (!File.Exists(FILENAME))
                return list.ToArray();

            foreach (string line in File.ReadAllLines(FILENAME))
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                    list.Add(new ServiceController(parts[0], (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), parts[1], true)));
            }
            return list.ToArray();
        }

        public void Start()
        {
            SetStatus(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            SetStatus(ServiceControllerStatus.Stopped);
        }

        /// <summary>
        /// 파일의 상태가 desiredStatus 가 될 때까지 timeout 동안 기다린다.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (DateTime.Now < end)
            {
                foreach (ServiceController srvc in GetServices())
                {
                    if (srvc.ServiceName == ServiceName && srvc.Status == desiredStatus)
                    {
                        Status = desiredStatus;
                        return;
                    }
                }
                Thread.Sleep(250);
            }
            throw new TimeoutException(ServiceName + " 서비스가 " + desiredStatus + " 상태가 되지 않았습니다.");
        }

        public void ExecuteCommand(int command)
        {
            File.AppendAllText(COMMANDFILE, ServiceName + " " + command + Environment.NewLine);
        }

        private void SetStatus(ServiceControllerStatus status)
        {
            List<string> lines = new List<string>();
            foreach (ServiceController srvc in GetServices())
                lines.Add(srvc.ServiceName + " " + (srvc.ServiceName == ServiceName ? status : srvc.Status));
            File.WriteAllLines(FILENAME, lines.ToArray());
            Status = status;
        }
    }
}
