/*
 * Starts a process from the given start info and collects its redirected output on two background
 * threads, one per stream, into string buffers guarded by a lock on the instance. A poller reads
 * the StandardOut and StandardError properties. Standard output is withheld until the first
 * progress line (one containing 'pos:') has arrived; after that, each read hands over the buffer
 * and clears it. The flag that marks this point is static, so every instance shares it, and each
 * Run resets it.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;


namespace Mencoder_GUI
{
	public class Cprocess_output
	{
		protected string stdOut;
		protected string stdErr;
		protected ProcessStartInfo psi;
		protected Process activeProcess;
		protected Thread thread_ReadStandardError;
		protected Thread thread_ReadStandardOut;
		private static bool static_end;
		protected bool static_was_read;
		
		public Cprocess_output(ProcessStartInfo psi)
		{
			this.psi = psi;
		}
		
		public void Run()
		{
			static_end=false;
			this.static_was_read=false;
			thread_ReadStandardError = new Thread(new ThreadStart(Thread_ReadStandardError));
			thread_ReadStandardOut = new Thread(new ThreadStart(Thread_ReadStandardOut));
			
			thread_ReadStandardOut.Name="Process Output Thread";
			
			// The process has to exist before the reader threads start, because they read its
			// streams and do nothing when it is null.
			activeProcess = Process.Start(psi);
			
			if(psi.RedirectStandardError)
				thread_ReadStandardError.Start();
			if(psi.RedirectStandardOutput)
				thread_ReadStandardOut.Start();
		}
		
		protected void Thread_ReadStandardError()
		{
			if(activeProcess != null)
			{
				string readline;
				while((readline = activeProcess.StandardError.ReadLine()) != null) 
				{
					lock(this)
						stdErr = stdErr + readline + "\n";
				}
			}
		}
		
		protected void Thread_ReadStandardOut()
		{
			if(activeProcess != null)
			{
				string readline;
				while ((readline = activeProcess.StandardOutput.ReadLine()) != null) 
				{	
					// Status lines replace the buffer instead of appending, once the poller has
					// read it, so it holds only the latest progress line; earlier lines
					// accumulate. The lock keeps a line from landing between the poller's copy
					// and its reset.
					if(Regex.IsMatch(readline, @"pos:\s*\S+", RegexOptions.IgnoreCase))
					{
						static_end=true;
						if(static_was_read==true)
							lock(this)
								stdOut = readline +"\n";						
					}
					else
					{
						lock(this)
							stdOut = stdOut + readline + "\n";
					}

				}
			}
		}
		
		public string StandardOut
		{
			get
			{ 
				lock(this)
				{
					string stdOut_temp = stdOut;
					// Before the first progress line nothing is returned and the text keeps
					// accumulating. Marking the buffer as read switches the reader to replacing it
					// with each new status line.
					if(static_end)
					{
						static_was_read=true;
						stdOut="";
						return stdOut_temp;
					}
					return "";
				}
			}
		}

		public string StandardError
		{
			get
			{ 
				lock(this)
				{
					string stdErr_temp = stdErr;
					// Error text is returned either way, but it is cleared only after a progress
					// line has been seen.
					if(static_end)
						stdErr="";
					return stdErr_temp;
				}
			}
		}
		
		/// <summary>
		/// An unset or never-started process counts as not running, because the exception is
		/// caught.
		/// </summary>
		public bool processRunning()
		{
			try 
			{
				if(activeProcess.HasExited!=true)
					return true;
				return false;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns true when there is nothing to stop. Right after Kill, HasExited can still be
		/// false, because Kill does not wait for the process to exit.
		/// </summary>
		public bool stop_process()
		{
			try{
				if(activeProcess != null)
				{
					if(activeProcess.HasExited != true)
					{
					
						activeProcess.Kill();
						if(psi.RedirectStandardError)
							thread_ReadStandardError.Abort();
						if(psi.RedirectStandardOutput)
							thread_ReadStandardOut.Abort();
					
						return activeProcess.HasExited;
					}
				}
				return true;
			}
			catch{}

			return false;
		}
		
		
		/// <summary>
		/// Returns -999 when the process is unset or still running, since ExitCode throws in those
		/// cases.
		/// </summary>
		public int get_process_return_code()
		{
			try
			{
				return activeProcess.ExitCode;
			} catch{}
			return -999;
		}
		
		public void setProcessPriority(ProcessPriorityClass priority)
		{
			try
			{
				if(activeProcess != null)
				{
					if(activeProcess.HasExited != true)
					{
						activeProcess.PriorityClass=priority;
					}
				}
			}
			catch{}

		}
	}
 
 
}
