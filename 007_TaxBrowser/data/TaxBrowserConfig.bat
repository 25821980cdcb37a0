@echo off
rem Makes TaxBrowser.exe, in the folder above this one, the program that opens http links:
rem the key that the settings page reads to tell the default browser.
for %%I in ("%~dp0..\TaxBrowser.exe") do set "EXE=%%~fI"
reg add "HKCR\http\shell\open\command" /ve /d "\"%EXE%\" \"%%1\"" /f
