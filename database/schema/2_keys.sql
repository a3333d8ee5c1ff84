-- Keys that the jobs rely on (a user name is one user).
ALTER TABLE rstUsers ADD UNIQUE KEY UX_rstUsers_UserName (UserName);
